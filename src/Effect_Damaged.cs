/*
 * Flashes a damage overlay when a SHOW_DAMAGEEFFECT broadcast arrives, with extra blood splats
 * whose chance grows as the hero's life falls. The ShowEffect coroutine hides each shown object
 * again after a fixed delay.
 */
using UnityEngine;
using System.Collections;
using Broadcast;

public class Effect_Damaged : MonoBehaviour
{
    public GameObject _damageEffect;
    private float _uiCanvasWidth;
    private float _uiCanvasHeight;

    void Start()
    {
        _damageEffect.SetActive(false);
        // Screen size in pixels is read once, so the splat range does not follow later resolution
        // changes.
        _uiCanvasWidth = Screen.width;
        _uiCanvasHeight = Screen.height;
    }

    void OnEnable()
    {
        BroadcastMsg.Instance.AddListener(MSG_HUD.SHOW_DAMAGEEFFECT.ToString(), ShowDamageEffect);
    }

    void OnDisable()
    {
        BroadcastMsg.Instance.ReleaseListener(MSG_HUD.SHOW_DAMAGEEFFECT.ToString(), ShowDamageEffect);
    }

    public void ShowDamageEffect()
    {
        StartCoroutine(ShowEffect(_damageEffect, 1)); 
        Transform _randomBloodRoot = _damageEffect.transform.Find("RandomBlood");
        for (int i = 0; i < _randomBloodRoot.childCount; i++)
        {
            GameObject randomBlood = _randomBloodRoot.GetChild(i).gameObject;
            // Random.value lies in 0..1, so each splat appears with chance 1 - life / lifeMax. At
            // 30 of 100 life that is 70%, and at full life it is never shown.
            if (Random.value * BattleScene.Instance.hero.lifeMax > BattleScene.Instance.hero.life)  //概率血喷显示，血越少概率越大
            {
                // Each splat is placed anywhere within half the screen size on each side of the
                // overlay's centre.
                randomBlood.transform.localPosition = new Vector3(Random.Range(-_uiCanvasWidth * 0.5f, _uiCanvasWidth * 0.5f), Random.Range(-_uiCanvasHeight * 0.5f, _uiCanvasHeight * 0.5f));
                StartCoroutine(ShowEffect(randomBlood, 0.5f));
            }
            else
            {
                randomBlood.SetActive(false);
            }
        }
    }

    /// <summary>
    /// If this is called again while an earlier coroutine runs, the earlier one hides the object
    /// before the new duration ends.
    /// </summary>
    IEnumerator ShowEffect(GameObject effect, float duration)
    {
        effect.SetActive(true);
        yield return new WaitForSeconds(duration);
        effect.SetActive(false);
    }
}
