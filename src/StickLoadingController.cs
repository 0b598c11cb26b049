/*
 * Listens for completed animations on its SkeletonAnimation; when animation2 finishes, track 0
 * switches to animation on loop, and other completions are ignored.
 */
using UnityEngine;
using Spine.Unity;
using Spine;

public class StickLoadingController : MonoBehaviour {
    SkeletonAnimation skeletonAnimationHead;
	void Start () {
        skeletonAnimationHead = GetComponent <SkeletonAnimation>();
       
        skeletonAnimationHead.state.Complete += AnimationComplete;

    }
    void AnimationComplete(TrackEntry entry)
    {
        if (entry.animation.name == "animation2")
        {
            skeletonAnimationHead.state.SetAnimation(0, "animation", true);
        }
}
}
