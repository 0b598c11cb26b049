/*
 * Dresses an enemy skeleton by map: Start chooses one region index, and Update re-applies the
 * matching atlas region to every configured slot each frame.
 */
using UnityEngine;
using Spine;
using Spine.Unity;


public class EquipmentEnemyController : MonoBehaviour
{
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



    // Use this for initialization
    void Start()
    {
        // Maps 1 to 4 give index 0 to 3, and every other value, including 0 or negatives, gives 4,
        // so each region array needs five entries.
        if(GameManager.map == 1)
        {
            id = 0;
        }
        else if (GameManager.map == 2)
        {
            id = 1;
        }
        else if (GameManager.map == 3)
        {
            id = 2;
        }
        else if (GameManager.map == 4)
        {
            id = 3;
        }
        else
        {
            id = 4;
        }
    }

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


        foreach (var slotRegionPair in attachments)
        {
            // Name and path are both the region name, and the size is the region's original size
            // times the skeleton data scale.
            var weaponAttachment = attacher.NewRegionAttachment(null, slotRegionPair.region[id], slotRegionPair.region[id]);
            weaponAttachment.Width = weaponAttachment.RegionOriginalWidth * scale;
            weaponAttachment.Height = weaponAttachment.RegionOriginalHeight * scale;
            weaponAttachment.UpdateOffset();
            var slot = me.skeleton.FindSlot(slotRegionPair.slot1);
            slot.Attachment = weaponAttachment;

        }
    }
}
