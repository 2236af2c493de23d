using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Swaps this object's Image to the sprite of a named stage (for example "Normal", "Disable",
/// "Score1") and resizes it to the sprite's native pixel size. An unknown stage leaves it as it is.
/// </summary>
public class MultiImgae : MonoBehaviour
{
    [Serializable]
    public class StageSprite
    {
        public string stage;
        public Sprite sprite;
    }

    public StageSprite[] stages;

    public void ChangeStage(string stage)
    {
        if (stages == null)
        {
            return;
        }
        foreach (StageSprite data in stages)
        {
            if (data != null && data.stage == stage)
            {
                Image image = GetComponent<Image>();
                if (image != null)
                {
                    image.sprite = data.sprite;
                    RectTransform rt = GetComponent<RectTransform>();
                    if (rt != null && data.sprite != null)
                    {
                        rt.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, data.sprite.bounds.size.x * 100f);
                        rt.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, data.sprite.bounds.size.y * 100f);
                    }
                }
                return;
            }
        }
    }
}
