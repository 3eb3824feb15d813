using UnityEngine;

/// <summary>
/// The one scene object: sets up the game's services, the UI root, the board and the main page.
/// </summary>
public class GameMain : MonoBehaviour
{
	public const int FPS = 60;

	void Start ()
	{
		Application.targetFrameRate = FPS;
		Tool.setRandomSeed ();
		Prefabs.init ();
		SpineManage.init ();
		UmengTools.init ();

		// Every page, tip and the board hang under this root.
		GameObject root = new GameObject ("UIRoot");
		root.transform.parent = transform;
		PageManage.init (root);
		GameTipManage.Instance.init (root);

		gameObject.AddComponent<SoundPlayer> ();
		SoundPlayer.setPlayering (LocalDataPrefs.isSound);
		gameObject.AddComponent<MusicPlayer> ();
		MusicPlayer.setPlayering (LocalDataPrefs.isMusic);
		MusicPlayer.getInstance ().playerGameing ();

		// Made before the main page, so it has hidden itself before anything opens it.
		PageManage.initLoading ();

		GameObject game = NGUITools.AddChild (root, Resources.Load ("prefab/game/MainGame") as GameObject);
		MainGame maingame = game.GetComponent<MainGame> ();

		PageMain page = PageManage.startPage (Prefabs.PageMain) as PageMain;
		page.setMainGame (maingame);
	}
}
