/*
 * Every frame, rebuilds each configured slot's attachment from the atlas region chosen by
 * typeOfWeapon's upgrade level, so a level change shows without any other call.
 */
using UnityEngine;
using Spine;
using Spine.Unity;


public class EquipmentController : MonoBehaviour
{
    public int typeOfWeapon;
    public AtlasAsset atlasAsset;
    int id;

    [System.Serializable]
    public class SlotRegionPair
    {
        [SpineSlot]
        public string slot1;

        [SpineAtlasRegion]
        public string[] region;
    }

    Atlas atlas;
    [SerializeField]
    protected bool inheritProperties = true;
    public SlotRegionPair[] attachments;



    // Update is called once per frame
    void Update()
    {
        changeWeapon();
    }

    public void changeWeapon()
    {
        atlas = atlasAsset.GetAtlas();
        var attacher = new AtlasAttachmentLoader(new[] { atlas });

        var me = GetComponent<SkeletonAnimation>();
        float scale = me.skeletonDataAsset.scale;

        // Negative levels fall back to 0; level 2 selects region[2] of every pair, so each region
        // array needs an entry for every level reached.
        if (GameManager.levelUpgrade[typeOfWeapon] >= 0)
        {
            id = GameManager.levelUpgrade[typeOfWeapon];
        }
        else
        {
            id = 0;
        }

        foreach (var slotRegionPair in attachments)
        {
            var weaponAttachment = attacher.NewRegionAttachment(null, slotRegionPair.region[id], slotRegionPair.region[id]);
            // Sizes the attachment as the region's original size times the skeleton data scale,
            // then UpdateOffset recomputes its vertices.
            weaponAttachment.Width = weaponAttachment.RegionOriginalWidth * scale;
            weaponAttachment.Height = weaponAttachment.RegionOriginalHeight * scale;
            weaponAttachment.UpdateOffset();
            var slot = me.skeleton.FindSlot(slotRegionPair.slot1);
            slot.Attachment = weaponAttachment;

        }
    }
}
