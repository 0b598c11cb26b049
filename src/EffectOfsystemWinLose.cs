/*
 * On enable, grows both panels' vertical scale to 1 over 0.75 seconds on unscaled time, so pausing
 * doesn't stop it.
 */
using UnityEngine;
using DG.Tweening;

public class EffectOfsystemWinLose : MonoBehaviour {


    public GameObject tab_center;
    public GameObject inTab_center;

	void OnEnable () {
        DG.Tweening.ShortcutExtensionsTk2d.DOScaleY(tab_center.GetComponent<tk2dSprite>(), 1f, 0.75f).SetEase(Ease.Linear).SetUpdate(true);
        inTab_center.transform.DOScaleY(1f, 0.75f).SetEase(Ease.Linear).SetUpdate(true);
    }
}
