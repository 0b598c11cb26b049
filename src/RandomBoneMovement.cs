/*
 * Flings every bone of a Spine skeleton along its own randomized parabola. Start records each
 * bone's starting local x and y in a BoneMovementData. Update then advances one shared elapsed
 * time and rewrites every bone's position from that record each frame. The motion runs once from
 * the starting pose and never resets.
 */
using System.Collections.Generic;
using Spine;
using Spine.Unity;
using UnityEngine;

public class BoneMovementData
{
    public int id;
    public float startPointX;
    public float startPointY;

    public float angle;
    public float velocity;

    public float angleCos;
    public float angleTan;
    public float motion_b;

    public float rotation;

    float gravity = 7;

    public BoneMovementData(int boneId, float boneStartPointX, float boneStartPointY)
    {
        this.id = boneId;
        this.startPointX = boneStartPointX;
        this.startPointY = boneStartPointY;

        this.angle           = Random.Range(0f, Mathf.PI);
        this.velocity        = Random.Range(0.1f, 0.2f);

        this.angleCos        = Mathf.Cos(angle);
        // The slope term is the tangent of the launch angle.
        this.angleTan        = Mathf.Tan(angle);
        // This is the x-squared coefficient of the projectile path y = x·tan(angle) −
        // g·x²/(2v²cos²(angle)). As the angle nears π/2, cos nears zero, so this term and angleTan
        // grow very large.
        this.motion_b        = -1f * gravity / (2f * Mathf.Pow(velocity, 2f) * Mathf.Pow(Mathf.Cos(angle), 2f));

        this.rotation        = Random.Range(-10f, 10f);
    }
}

public class RandomBoneMovement : MonoBehaviour
{
    SkeletonAnimation skeletonAnimation;

    List<BoneMovementData> boneMovementData = new List<BoneMovementData>();
    float t;

    float curveX;
    float curveY;

    void ParabolicMovement(BoneMovementData bd)
    {
        curveX = bd.velocity * t * bd.angleCos;
        curveY = bd.angleTan * curveX + bd.motion_b * Mathf.Pow(curveX, 2);

        // The horizontal offset is subtracted, so a bone whose angle is below π/2 moves toward
        // negative x.
        skeletonAnimation.skeleton.bones.Items[bd.id].x = bd.startPointX - curveX;
        skeletonAnimation.skeleton.bones.Items[bd.id].y = bd.startPointY + curveY;
    }


    void Start()
    {
        skeletonAnimation = GetComponent<SkeletonAnimation>();

        for (int i = 0; i < skeletonAnimation.skeleton.bones.Count; i++)
        {
            boneMovementData.Add(new BoneMovementData(i, skeletonAnimation.skeleton.bones.Items[i].x, skeletonAnimation.skeleton.bones.Items[i].y));
        }
    }

    void Update()
    {
        t += Time.deltaTime;

        for (int i = 0; i < boneMovementData.Count; i++)
        {
            ParabolicMovement(boneMovementData[i]);
        }

    }
}
