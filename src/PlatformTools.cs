/*
 * Static Unity helpers that share no state. They capture the screen to a PNG file, scroll a panel
 * so that a grid item is fully visible, merge child meshes and log root objects. They also clear
 * children, load textures, read StreamingAssets or Resources data, and renumber UIPanel depths.
 * addObjTopObj chains getPanelMaxDeath and orderPanelDeath so that one panel tree draws above
 * another. The IEnumerator methods are coroutines, while the StreamingAssets readers block until
 * their request finishes.
 */
using UnityEngine;
using System.Collections;
using System;
using System.IO;
using System.Collections.Generic;

public class PlatformTools{
	public PlatformTools(){
		
	}
	
	
	public static IEnumerator CutScreenCapture(int scrX,int scrY,int width,int height,PageCallBackobj callObj,PageCallBackobj pathName){
		// ReadPixels copies the current render target, so waiting for the end of the frame makes
		// it read the finished frame.
		yield return new WaitForEndOfFrame();  
		Texture2D tex = new Texture2D(width, height, TextureFormat.RGB24, false);  
		tex.ReadPixels(new Rect(scrX, scrY, width, height), 0, 0, true);  
		byte[] imagebytes = tex.EncodeToPNG();  //将屏幕内容生成图片  
		// Compression follows EncodeToPNG, so only the texture handed to callObj is compressed,
		// not the saved PNG.
		tex.Compress(false);  
		
		string imgPath=Application.dataPath+"/screencapture"+Tool.currentTimeMillis()+".png";
		Debug.Log("imgPath===="+imgPath);
		File.WriteAllBytes(imgPath, imagebytes); //写入文件
		
		if(callObj!=null){
			callObj(tex);
		}
	}
	
	/**
 * 调整滚动视图上的item到上下居中。
 * @param scrollViewObj   滚动视图组件在的GameObject
 * @param itemObj         需要处理的item子物体
 */
public static void correctScrollView_Item(GameObject scrollViewObj,GameObject itemObj,int index){
	// The scroll target is computed from index and cell size, not from the item's transform, so
	// index must be the item's slot in the grid. Vertical wins when both directions can move, and
	// an item that is already fully visible leaves the panel alone.
	UIScrollView scrollView = scrollViewObj.GetComponent<UIScrollView>();
	UIPanel panel = scrollViewObj.GetComponent<UIPanel>();
	SpringPanel springPanel = scrollViewObj.GetComponent<SpringPanel>();
	UIGrid grid=itemObj.transform.parent.GetComponent<UIGrid>();
	
	
	if(scrollView.canMoveVertically){//如果此滚动视图为垂直的
		float clipMoveY=panel.clipOffset.y;
		float viewY=panel.transform.localPosition.y+clipMoveY;			//显示区域中间的y
		float itemCurPosY=itemObj.transform.localPosition.y+grid.transform.localPosition.y-clipMoveY;
		float viewYOff=panel.GetViewSize().y/2;		//显示区域长度的一半
		if(itemCurPosY-grid.cellHeight/2 < -viewYOff){//如果item的下边缘超出了底部
			float gridFirstPosY=grid.transform.localPosition.y-index*grid.cellHeight;//获取grid第一个item的坐标
			// Since view size minus viewYOff equals viewYOff, this is viewY - gridFirstPosY -
			// viewYOff + cellHeight/2. For example, view height 400, cell 100, viewY 0, grid at 0
			// and index 5 give gridFirstPosY -500 and a target of 350.
			float startPosY=viewY-(gridFirstPosY -  -(panel.GetViewSize().y-grid.cellHeight/2-viewYOff));
			// A SpringPanel is added only if one is missing; enabling it moves the panel toward
			// target while keeping the current x and z.
			if(springPanel==null){
				springPanel=scrollViewObj.AddComponent<SpringPanel>();
			}
			springPanel.target=new Vector3(panel.transform.localPosition.x,startPosY,panel.transform.localPosition.z);
			springPanel.enabled=true;
		}else if(itemCurPosY+grid.cellHeight/2 > viewYOff){//如果item的上边缘超出了顶部
			float gridFirstPosY=grid.transform.localPosition.y-index*grid.cellHeight;//获取grid第一个item的坐标
			float startPosY=viewY-(gridFirstPosY-(viewYOff-grid.cellHeight/2));
			if(springPanel==null){
				springPanel=scrollViewObj.AddComponent<SpringPanel>();
			}
			springPanel.target=new Vector3(panel.transform.localPosition.x,startPosY,panel.transform.localPosition.z);
			springPanel.enabled=true;
		}
	}else if(scrollView.canMoveHorizontally){
		float clipMoveX=panel.clipOffset.x;
		float viewX=panel.transform.localPosition.x+clipMoveX;			//显示区域中间的x
		float itemCurPosX=itemObj.transform.localPosition.x+grid.transform.localPosition.x-clipMoveX;
		float viewXOff=panel.GetViewSize().x/2;		//显示区域宽度的一半
		if(itemCurPosX-grid.cellWidth/2 < -viewXOff){//如果item的左边缘超出了左侧
			float gridFirstPosX=grid.transform.localPosition.x-index*grid.cellWidth;//获取grid第一个item的坐标
			float startPosX=viewX-(gridFirstPosX - -(panel.GetViewSize().x-grid.cellWidth/2-viewXOff));
			if(springPanel==null){
				springPanel=scrollViewObj.AddComponent<SpringPanel>();
			}
			springPanel.target=new Vector3(startPosX,panel.transform.localPosition.y,panel.transform.localPosition.z);
			springPanel.enabled=true;
		}else if(itemCurPosX+grid.cellWidth/2 > viewXOff){//如果item的右边缘超出了右侧
			float gridFirstPosX=grid.transform.localPosition.x-index*grid.cellWidth;//获取grid第一个item的坐标
			float startPosX=viewX-(gridFirstPosX-(viewXOff-grid.cellWidth/2));
			if(springPanel==null){
				springPanel=scrollViewObj.AddComponent<SpringPanel>();
			}
			springPanel.target=new Vector3(startPosX,panel.transform.localPosition.y,panel.transform.localPosition.z);
			springPanel.enabled=true;
		}
	}
}

	/**合并mesh*/
	public static void combineMesh(MonoBehaviour monoBehaviour){
		// Materials come one per MeshRenderer and meshes one per MeshFilter, both including the
		// root's own. sharedMaterials lines up with the combined submeshes only when both lists
		// match in count and order.
		MeshRenderer[] meshRenderers=monoBehaviour.gameObject.GetComponentsInChildren<MeshRenderer>();
		Material[] materials=new Material[meshRenderers.Length];
		for(int n=0;n<meshRenderers.Length;n++){//与模型组mesh 一一对应的材质们 
			materials[n]=meshRenderers[n].sharedMaterial;
		}
		MeshFilter[] meshs=monoBehaviour.gameObject.GetComponentsInChildren<MeshFilter>();
		CombineInstance[] combine=new CombineInstance[meshs.Length];
		for(int i=0;i<meshs.Length;i++){
			combine[i].mesh=meshs[i].sharedMesh;
			combine[i].transform=meshs[i].transform.localToWorldMatrix;
			meshs[i].gameObject.SetActive(false);
		}
		monoBehaviour.transform.gameObject.AddComponent<MeshRenderer>();
		monoBehaviour.transform.gameObject.AddComponent<MeshFilter>();
		monoBehaviour.transform.GetComponent<MeshFilter>().mesh=new Mesh();
		// Passing false keeps one submesh per source mesh, so each keeps its own material.
		monoBehaviour.transform.GetComponent<MeshFilter>().mesh.CombineMeshes(combine,false);
		// The loop deactivates every MeshFilter owner, including the root when it has one, so the
		// root is reactivated here.
		monoBehaviour.transform.gameObject.SetActive(true);
		monoBehaviour.transform.GetComponent<MeshRenderer>().sharedMaterials=materials;
		
	}
	
	/**
 *查找场景中所有GameObject
 */
public static void FindGameObject(){
	// FindObjectsOfTypeAll also returns inactive objects and assets. Only parentless objects whose
	// hideFlags are not exactly HideAndDontSave or NotEditable are logged.
	GameObject[] objs=(GameObject[])Resources.FindObjectsOfTypeAll(typeof(GameObject));
	for (int i = 0; i < objs.Length; i++)  
	{  
		if (objs[i].transform.parent != null)  
		{  
			continue;  
		}  
		/*Unity会返回包括资源在内的所有你当前场景中的对象, 还有DontDestroyOnLoaded的对象,其中一些是无法直接访问的。 所以我们会检测他们是否真的在我们的场景里。*/  
		if ((objs[i].hideFlags == HideFlags.HideAndDontSave || objs[i].hideFlags == HideFlags.NotEditable))  
		{  
			continue;  
		}  
		
		
		Debug.Log(objs[i].name);  
	}  
}
	
	/**清除物体子物体*/
	public static void clearChild(GameObject itemParent){
		// Children are listed before any is destroyed, so the transform isn't enumerated while it
		// changes. Destroy is deferred, so the children remain until the frame ends.
		List<Transform> list=new List<Transform>();
		foreach( Transform child in itemParent.transform){
			list.Add(child);
		}
		for(int i=0;i<list.Count;i++){
			UnityEngine.Object.Destroy(list[i].gameObject);
		}
	}
	
	/**清除物体子物体*/
	public static void clearChildImmediate(GameObject itemParent,bool isClearInActiy){
		// DestroyImmediate removes each child at once, hence the list. activeSelf reads only the
		// child's own flag, so when isClearInActiy is false, children that disabled themselves are
		// kept.
		List<Transform> list=new List<Transform>();
		foreach( Transform child in itemParent.transform){
			if(child.gameObject.activeSelf || isClearInActiy){
				list.Add(child);
			}
		}
		for(int i=0;i<list.Count;i++){
			UnityEngine.Object.DestroyImmediate(list[i].gameObject);
		}
	}
	
	
	public static void loadImage(byte[] imgBytes,int width,int height,UITexture texture_HeadIcon){
		// The bytes must already be DXT1 data for width by height without mipmaps, at 8 bytes per
		// 4x4 block: a 64x64 image needs 16 by 16 blocks, or 2048 bytes.
		Texture2D txt2d = new Texture2D(width, height, TextureFormat.DXT1, false);
		txt2d.LoadRawTextureData(imgBytes);//加载图片数据  
		texture_HeadIcon.mainTexture=txt2d;
	}
	
	
	/**读取图片*/
	public static IEnumerator loadImage(string url,int width,int height,PageCallBackobj obj){
		// The coroutine resumes after the download. LoadImageIntoTexture resizes the texture to
		// the image, so width and height only seed it. obj must be non-null.
		WWW www=new WWW(url);
		yield return  www;
		Texture2D txt2d = new Texture2D(width, height, TextureFormat.DXT1, false);
		www.LoadImageIntoTexture(txt2d);
		obj(txt2d);
	}
	
	
	//获取StreamingAssets文件的路径
	public static string getStreamingAssets(string path){
		return Application.streamingAssetsPath+"/"+path;
	}
	
	//获取StreamingAssets文件里的内容 并转换成JavaReader流
	public static JavaReader getStreamingAssetsData(string filePath){
		string path=Application.streamingAssetsPath+"/"+filePath;
		byte[] streamingAssets=null;
		
		//Android下只能使用www读取方式，PC下使用两种都无问题
		try{
			// The empty loop busy-waits on the calling thread until the request completes,
			// blocking the frame.
			WWW www = new WWW(path);
			while(!www.isDone);
			streamingAssets=www.bytes;
			www.Dispose();
		}catch(Exception e){
			Debug.Log("未读取到文件="+path);
			return null;
		}
		// An exception and an empty result both return null, so callers must check before reading.
		if(streamingAssets.Length<1){
			Debug.Log("未读取到文件="+path);
			return null;
		}
		JavaReader dataInputStream=new JavaReader();
		dataInputStream.setBinaryReader(new BinaryReader(new MemoryStream(streamingAssets)));
		return dataInputStream;
	}
	
	//获取StreamingAssets文件里的内容
	public static byte[] getStreamingAssetsBytes(string filePath){
		string path=Application.streamingAssetsPath+"/"+filePath;
		byte[] streamingAssets=null;
		
		//Android下只能使用www读取方式，PC下使用两种都无问题
		try{
			WWW www = new WWW(path);
			while(!www.isDone);
			streamingAssets=www.bytes;
			www.Dispose();
		}catch(Exception e){
			Debug.Log("未读取到文件="+path);
			return null;
		}
		if(streamingAssets.Length<1){
			Debug.Log("未读取到文件="+path);
			return null;
		}
		
		return streamingAssets;
	}

	public static void StreamingAssetsCopyTo(string path,string topath){
		byte[] datas=getStreamingAssetsBytes(path);
		FileHandler file=new FileHandler(topath);
		// An existing target file is never overwritten, and a failed read writes nothing.
		if(datas!=null && !file.exist()){
			file.create();
			file.write(datas);
		}
	}

	
	//读取Assets/Resources文件里的内容 并转换成JavaReader流
	public static JavaReader getDataInputStream(string path){
		
		byte[] data=null;
		TextAsset textAsset=Resources.Load<TextAsset>(path);
		if(textAsset!=null)
			data=textAsset.bytes;
		Debug.Log("getDataInputStream=== "+path+"   "+(data==null));
		
		// The asset must exist: when it is missing, data stays null and the MemoryStream
		// constructor throws ArgumentNullException after the log prints True.
		MemoryStream memoryStream=new MemoryStream(data);
		JavaReader dataInputStream=new JavaReader();
		dataInputStream.setBinaryReader(new BinaryReader(memoryStream));
		return dataInputStream;
	}
	
	/**获取Android系统路径*/
	public static string getPersistentDataPath(){
		return Application.persistentDataPath+"/";
		
	}
	
	/**
	 * 设置出现的场景
	 * @param parent
	 * @param go
	 */
	public static GameObject setPresent(GameObject parent,GameObject go){
		// Setting parent keeps the world pose, so the local transform is reset to sit at the
		// parent's origin. Only go's own layer changes, and go is returned even when an argument
		// is null.
		if(go!=null && parent!=null){
			Transform trans=go.transform;
			trans.parent=parent.transform;
			trans.localPosition=Vector3.zero;
			trans.localRotation=Quaternion.identity;
			trans.localScale=Vector3.one;
			go.layer=parent.layer;
		}
		return go;
	}
	
	
	/*
 * 顶部物体物体需要为Panel
 */
public static void addObjTopObj(GameObject topObj,GameObject baseObj){
	// Top panels are renumbered starting just above base's highest depth. For example, base depths
	// 0, 3, 5 with top panels 1, 2 gives top depths 6 and 7.
	int baseMaxDeath=getPanelMaxDeath(baseObj);
	orderPanelDeath(topObj,baseMaxDeath+1);
}

/**获取物体子类层级最大值*/
public static int getPanelMaxDeath(GameObject obj){
	// The search starts at int.MinValue so that negative depths count. With no UIPanel under obj
	// it stays there, and addObjTopObj would then start numbering at int.MinValue+1.
	int maxDeath=int.MinValue;
	UIPanel[] interactObjs=obj.GetComponentsInChildren<UIPanel>(true);
	for(int i=0;i<interactObjs.Length;i++){
		maxDeath=interactObjs[i].depth>maxDeath?interactObjs[i].depth:maxDeath;
	}
	return maxDeath;
}
	
	/**排序物体*/
	public static void orderPanelDeath(GameObject obj,int minDepth){
		UIPanel panel=obj.GetComponent<UIPanel>();
		if(panel==null){
			Debug.Log("传入参数非UIPanel");
			return;
		}
		UIPanel[] interactObjs=obj.GetComponentsInChildren<UIPanel>(true);
		UIPanel tempPanel=null;
		// Bubble sort, ascending by depth. Swapping only on a strictly smaller depth keeps equal
		// depths in their GetComponentsInChildren order.
		for(int i=interactObjs.Length-1;i>0;i--){
			for(int k=0;k<i;k++){
				if(interactObjs[k+1].depth<interactObjs[k].depth){
					tempPanel=interactObjs[k];
					interactObjs[k]=interactObjs[k+1];
					interactObjs[k+1]=tempPanel;
				}
			}
		}
		
		//设定Panel深度
		int num=0;
		// Depths become consecutive from minDepth, dropping gaps and ties but keeping the order.
		// For example, 4, 1, 1 sort to 1, 1, 4, and with minDepth 10 they become 10, 11, 12.
		for(int i=0;i<interactObjs.Length;i++){
			interactObjs[i].depth=minDepth+num;
			num++;
		}
	}
	

	public static string openFileDialog(){
		return string.Empty;
	}
	
	
	public static void showInput(string title,string str, int maxLength,PageCallBackobj obj){
		
	}
	
	
	
	public static void showToast(){
		
	}
	
	
	public static void ClearConsole(){
		
	}
	
	
	/**拷贝对象*/
	public static Vector3 copyVector3(Vector3 vector){
		return new Vector3(vector.x,vector.y,vector.z);
	}
	
	
}
