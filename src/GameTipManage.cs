/*
 * Lazily created singleton that holds the parent given to init and adds one GameTip under it per
 * ShowTips call.
 */
using UnityEngine;
public class GameTipManage {

	GameObject root;

	static GameTipManage instance=null;
	public static GameTipManage Instance{
		get {
			if(instance == null){
				instance = new GameTipManage ();
			}
			return instance;
		}
	}

	public void init(GameObject r){
		root = r;
	}

	public static void ShowTips(string str){
		
		// Reads root through the instance field, so Instance and init must run before the first
		// call.
		GameObject g = NGUITools.AddChild (instance.root, Prefabs.getPreObj(Prefabs.gametip));
		GameTip gt=g.GetComponent<GameTip> ();
		gt.setText (str);
	}
}
