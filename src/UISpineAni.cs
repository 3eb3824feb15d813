/*
 * Keeps a Spine skeleton drawn in step with NGUI. Whenever the render queue changes, it copies the
 * render queue and sorting order of the UISprite's draw call onto the skeleton's materials and
 * renderer.
 */
using UnityEngine;
using Spine.Unity;

[AddComponentMenu("Spine/UISpineAni")]
[RequireComponent (typeof (SkeletonAnimation))]
[RequireComponent (typeof (UISprite))]
[ExecuteInEditMode]
public class UISpineAni : MonoBehaviour  {

	public int size;	
	public SkeletonAnimation animation;
	private UISprite img;
	private int oldrenderQueue;
	// Use this for initialization

	void Awake(){
		animation = this.GetComponent<SkeletonAnimation>();
		img = this.GetComponent<UISprite>();
		// Starting at -1 makes the first Update that has a draw call copy the queue.
		oldrenderQueue = -1;
	}

	void Start () {
		img.width = 10;
		img.height = 10;

	}

	void Update(){
		if(img.drawCall != null &&
		   oldrenderQueue != img.drawCall.renderQueue){
		  // Changing sharedMaterials affects every renderer that uses those materials.
		  Material[] mats = animation.meshRenderer.sharedMaterials;
		  for(int i=0;i<mats.Length;i++){
		  	mats[i].renderQueue = img.drawCall.renderQueue;
		  }
		  animation.meshRenderer.sortingOrder = img.drawCall.sortingOrder;
		  oldrenderQueue = img.drawCall.renderQueue;
		}
	}

	public void dispose(){
		Destroy(animation.gameObject);
		Destroy(this.gameObject);
	}
	
}
