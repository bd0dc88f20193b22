/*
 * Puts the building either at a default spot above the map or back at its saved position with its
 * normal visuals restored, then always activates it and clears mapXY.
 */
using UnityEngine;

/// <summary>
/// 指挥中心
/// </summary>
public class CommunicationsMast : SBuilding
{
    public void initLocalPosition()
    {
        if (initXY == Vector3.zero)
        {
            // A zero initXY means no saved position; y drops 21 per tile, so _num 3 gives 777 - 63
            // = 714.
            int yValue = (777) - ((tiled._num) * 21);
            transform.localPosition = new Vector3(0.0f, (float)yValue, 0.0f);
        }
        else
        {
            sfWorker = null;
            if (mainPanel != null)
            {
                NGUITools.SetActive(mainPanel.gameObject, true);
            }
            if (shadowSprite != null)
            {
                NGUITools.SetActive(shadowSprite.gameObject, true);
            }
            if (progressBar != null)
            {
                progressBar.hide();
            }

            // Removes any leftover construction animation child; Unity destroys it at the end of
            // the frame.
            Transform fenceTransform = transform.Find("Fence_const");
            if (fenceTransform != null)
            {
                Destroy(fenceTransform.gameObject);
            }
            if (Obstacle != null)
            {
                NGUITools.SetActive(Obstacle, true);
            }
            if (ruinsSprite != null)
            {
                NGUITools.SetActive(ruinsSprite.gameObject, false);
            }
            
            this.transform.localPosition = initXY;
            this.isClick = true;
            this.isDrag = true;
        }
        NGUITools.SetActive(gameObject, true);
        this.mapXY = Vector2.zero;
    }

}
