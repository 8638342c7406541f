/*
 * Generic life bar: the life transform's x scale shows the remaining fraction, and a subsidiary
 * bar, if set, receives every update. Subclasses override the virtual methods to draw differently.
 */
using UnityEngine;

public class LifeBar : MonoBehaviour
{
    public Transform life;
    public Transform AttributeRestraint;
    public LifeBar subsidiaryLifebar;
    public int type;

    public virtual void Init(int defenceType, float lifeScale = 1)
    {
        gameObject.SetActive(true);
        if (AttributeRestraint == null)
        {
            // Looked up by child name only when not assigned.
            AttributeRestraint = transform.Find("AttributeRestraint");
        }
        UpdateAttribute(defenceType);
        UpdateLifeBar(lifeScale);
    }

    public virtual void UpdateAttribute(int defenceType)
    {
        if (AttributeRestraint !=null)
        {
            AttributeRestraint.SetChildActive(string.Empty);
        }
    }

    public virtual void UpdateLifeBar(float lifeScale)
    {
        // Any update shows a hidden bar again, so a bar hidden by HideBlood reappears on the next
        // life change.
        if (!gameObject.activeSelf)
        {
            gameObject.SetActive(true);
        }
        Vector3 v3 = life.localScale;
        // The fraction is clamped, so 1.4 draws as 1 and -0.2 draws as 0; the subsidiary bar
        // receives the unclamped value.
        v3.x = Mathf.Clamp(lifeScale, 0, 1);
        life.localScale = v3;
        if (subsidiaryLifebar != null)
        {
            subsidiaryLifebar.UpdateLifeBar(lifeScale);
        }
    }

    public virtual void HideBlood()
    {
        gameObject.SetActive(false);
    }
}
