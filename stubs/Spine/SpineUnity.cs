// Stand-in of spine-unity (Spine.Unity): SkeletonDataAsset holding its SkeletonData, and SkeletonRenderer/SkeletonMecanim building a Skeleton with its initial skin; nothing is drawn.
using UnityEngine;

namespace Spine.Unity
{
    public class SkeletonDataAsset : ScriptableObject
    {
        SkeletonData skeletonData;

        /// <summary>The asset's data; a blank asset has empty data (no slots, no skins).</summary>
        public SkeletonData GetSkeletonData(bool quiet)
        {
            if (skeletonData == null) skeletonData = new SkeletonData();
            return skeletonData;
        }
    }

    public class SkeletonRenderer : MonoBehaviour
    {
        public SkeletonDataAsset skeletonDataAsset;
        /// <summary>The skin set when the skeleton is built ("" or "default" for none).</summary>
        public string initialSkinName;

        Skeleton skel;

        /// <summary>The asset; one a scene would have given is a blank one named after the object when none was set.</summary>
        public SkeletonDataAsset SkeletonDataAsset
        {
            get
            {
                if (skeletonDataAsset == null)
                {
                    skeletonDataAsset = ScriptableObject.CreateInstance<SkeletonDataAsset>();
                    skeletonDataAsset.name = name + "_SkeletonData";
                }
                return skeletonDataAsset;
            }
        }

        /// <summary>The skeleton, built on first use.</summary>
        public Skeleton skeleton
        {
            get { Initialize(false); return skel; }
            set { skel = value; }
        }

        public virtual void Awake() { if (skeletonDataAsset != null) Initialize(false); }

        /// <summary>Builds the skeleton from the asset's data with the initial skin and the setup pose;
        /// with overwrite it rebuilds one that exists.</summary>
        public virtual void Initialize(bool overwrite, bool quiet = false)
        {
            if (skel != null && !overwrite) return;
            skel = null;
            SkeletonData data = SkeletonDataAsset.GetSkeletonData(quiet);
            if (data == null) return;
            skel = new Skeleton(data);
            if (!string.IsNullOrEmpty(initialSkinName) && initialSkinName != "default")
                skel.SetSkin(initialSkinName);
            skel.SetSlotsToSetupPose();
        }
    }

    public class SkeletonMecanim : SkeletonRenderer
    {
    }
}
