// Stand-in for the Spine runtime for Unity: the animated skeleton component and the data assets
// (loads no Spine files, draws nothing).
using UnityEngine;

namespace Spine.Unity {
	public class SkeletonAnimation : MonoBehaviour {
		Spine.AnimationState mState = new Spine.AnimationState();
		Skeleton mSkeleton = new Skeleton();
		MeshRenderer mRenderer;

		public Spine.AnimationState AnimationState { get { return mState; } }
		public Skeleton skeleton { get { return mSkeleton; } }

		// The MeshRenderer on this object, added when first asked for.
		public MeshRenderer meshRenderer {
			get {
				if (mRenderer == null) mRenderer = GetComponent<MeshRenderer>();
				if (mRenderer == null) mRenderer = gameObject.AddComponent<MeshRenderer>();
				return mRenderer;
			}
		}

		void Update() {
			mState.Update(Time.deltaTime);
		}
	}

	public class AtlasAsset {
		public static AtlasAsset CreateRuntimeInstance(TextAsset atlasText, Texture2D[] textures, Shader shader, bool initialize) {
			return new AtlasAsset();
		}
	}

	public class SkeletonDataAsset {
		public static SkeletonDataAsset CreateRuntimeInstance(TextAsset skeletonDataFile, AtlasAsset[] atlasAssets, bool initialize, float scale) {
			return new SkeletonDataAsset();
		}
	}
}
