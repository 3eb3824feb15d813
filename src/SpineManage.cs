/*
 * Loads Spine resources for four fixed names and hands out runtime skeleton data from a pool kept
 * for each name. init must run once before any lookup. It reads each name's textures, atlas text
 * and JSON from Resources under Spine/Json/ into dictionaries, then builds 20 SkeletonDataAsset
 * instances per name through loadSpineData. getSpineData rotates through a name's pool, and
 * getSkeletionData returns the first asset built for that name.
 */
using System.Collections.Generic;
using UnityEngine;
using Spine.Unity;
public class SpineManage  {
	static string dirName="Spine/";

	static string[] spineStrs={
		"Model_ADV","Effect","MonsterModel","Mos_Resource"
	};


	/// <summary>
	/// Holds the first asset built for each name; getSkeletionData reads it.
	/// </summary>
	static Dictionary<string,SkeletonDataAsset> listAssets=new Dictionary<string, SkeletonDataAsset> ();
	static Dictionary<string,TextAsset> listAtlass=new Dictionary<string, TextAsset> ();
	static Dictionary<string,Texture2D> listTexture2d=new Dictionary<string, Texture2D> ();
	static Dictionary<string,TextAsset> listjsons=new Dictionary<string, TextAsset> ();

	/// <summary>
	/// Holds the 20 assets that init builds for each name.
	/// </summary>
	static Dictionary<string,List<SkeletonDataAsset>> listSkeletonAssets=new Dictionary<string, List<SkeletonDataAsset>> ();

	/// <summary>
	/// Next pool slot for each name; a name with no entry starts at slot 0.
	/// </summary>
	static Dictionary<string, int> listIndex = new Dictionary<string, int> ();
	public static void setSkin(SkeletonAnimation ani, string skinname)
	{
		ani.skeleton.SetSkin (skinname);
		// Resets the slots to the setup pose so that the new skin's attachments take effect.
		ani.skeleton.SetSlotsToSetupPose ();
	}

	public static void setAni(SkeletonAnimation ani, string aniName, bool isloop)
	{
		if (ani != null) {
			// Track 0 replaces whatever is playing there; a null ani does nothing.
			ani.AnimationState.SetAnimation (0, aniName, isloop);
		}
	}

	public static void addAni(SkeletonAnimation ani, string aniName, bool isloop,float delay)
	{
		// Queues the animation on track 0 behind the current entry instead of replacing it.
		ani.AnimationState.AddAnimation (0, aniName, isloop,delay);
	}


	public static void setAni(SkeletonAnimation ani,int index, string aniName, bool isloop)
	{
		ani.AnimationState.SetAnimation (index, aniName, isloop);
	}

	/// <summary>
	/// Dictionary.Add throws on a duplicate key, so a second call to init throws. Only the first
	/// name also loads textures "2" and "3", the further pages of its atlas, which loadSpineData
	/// hands to the atlas with the first.
	/// </summary>
	public static void init ()
	{
		
		for(int i=0;i<spineStrs.Length;++i){
			string str = spineStrs [i];
			string dir=dirName+"Json/";
			string fristPath1 = dir + str+"";
			// The texture and the JSON share one path without an extension; the type argument to
			// Resources.Load picks which asset comes back.
			Texture2D texture=(Texture2D)Resources.Load (fristPath1,typeof(Texture2D));
			listTexture2d.Add (str,texture);
			if (i == 0) {
				fristPath1 = dir + str + "2";
				texture=(Texture2D)Resources.Load (fristPath1,typeof(Texture2D));
				listTexture2d.Add (spineStrs [i] + "2", texture);


				fristPath1 = dir + str + "3";
				texture=(Texture2D)Resources.Load (fristPath1,typeof(Texture2D));
				listTexture2d.Add (spineStrs [i] + "3", texture);

			}

			string atlaspath = dir + str + ".atlas";
			TextAsset textasst1 = Resources.Load (atlaspath, typeof(TextAsset))as TextAsset;
			listAtlass.Add (str,textasst1);
			string fristPath = dir + str+"";
			TextAsset textjson=Resources.Load (fristPath, typeof(TextAsset))as TextAsset;
			listjsons.Add (str,textjson);
		}
		for (int i = 0; i < spineStrs.Length; ++i) {
			string str = spineStrs [i];
			List<SkeletonDataAsset> pool = new List<SkeletonDataAsset> ();
			// Each call builds a new atlas and skeleton asset, so the pool holds 20 separate
			// instances.
			for (int j = 0; j < 20; ++j) {
				SkeletonDataAsset assets = loadSpineData (str);
				pool.Add (assets);
			}
			listSkeletonAssets.Add(str,pool);
		}


	}

	public static SkeletonDataAsset getSpineData(string spinestr){
		SkeletonDataAsset asset = null;
		string str = spinestr;
		List<SkeletonDataAsset> list = null;
		int index = 0;
		// Leaves index at 0 for a name that has not been requested yet.
		listIndex.TryGetValue (str, out index);
		if(listSkeletonAssets.TryGetValue (str, out list)){
			// The pool cycles through its slots: the 20th call gets slot 19 and stores 0, so the
			// 21st call gets slot 0 again. A name with no pool returns null and leaves its counter
			// as it was.
			asset = list [index];
			listIndex.Remove (str);
			int i = index + 1;
			if (i >= 20) {
				i = 0;
			}
			listIndex.Add (str, i);
		}

		return asset;
	}

	public static SkeletonDataAsset getSkeletionData(string spinestr){
		SkeletonDataAsset asset=null;
		string str = spinestr;
		listAssets.TryGetValue (str, out asset);

		return asset;
	}

	private static SkeletonDataAsset loadSpineData(string str){
		SkeletonDataAsset asset=null;
		
		TextAsset textasst1 = null;
		listAtlass.TryGetValue (str, out textasst1);
		TextAsset textjson=null;
		listjsons.TryGetValue (str, out textjson);

		Texture2D texture=null;
		listTexture2d.TryGetValue (str, out texture);
		// Further pages of the atlas ("2", "3"), where init loaded them, follow the first.
		List<Texture2D> textures = new List<Texture2D> { texture };
		Texture2D page = null;
		// Stops at the first missing number: Model_ADV finds the pages keyed "Model_ADV2" and
		// "Model_ADV3", for three pages in all, while the other names have only one page.
		for (int i = 2; listTexture2d.TryGetValue (str + i, out page); ++i) {
			textures.Add (page);
		}
		AtlasAsset atlasas = AtlasAsset.CreateRuntimeInstance (textasst1, textures.ToArray (), Shader.Find ("Spine/Skeleton"), true);

		// Builds the skeleton data from the JSON with the single atlas at scale 1.
		asset = SkeletonDataAsset.CreateRuntimeInstance(textjson, new AtlasAsset[]{atlasas}, true,1);
		SkeletonDataAsset tempAsset = null;
		// Only the first asset built for a name is kept, so pool refills never replace it.
		if(!listAssets.TryGetValue (str, out tempAsset)){
			listAssets.Add (str,asset);
		} 
		return asset;
	}


}
