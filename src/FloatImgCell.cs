/*
 * A pooled floating icon. OnInit picks a sprite for the reward type and nudges the cell by a
 * random offset. After a random delay it tweens the cell to targetpos and returns it to
 * GameObjectPoolMgr.
 */
using UnityEngine;
using UnityEngine.UI;
using DG;
using DG.Tweening;
using Qarth;
namespace SydaTia.Game
{
    public class FloatImgCell : PoolObjectComponent
    {
        [SerializeField]
        private Image m_CellImg;

        public void OnInit(int Type, Vector3 targetpos, BigInteger count)
        {
            m_CellImg.sprite = GameExtensions.FindSprite(GameplayMgr.S.MainLoader, "GamigPanelAtlasSpritesData", GetSpriteName(Type));
            RectTransform rect = GetComponent<RectTransform>();
            // Each axis gets 0 to 100 added, so cells spawned together scatter up and right; the 0
            // to 0.4 second delay below staggers their flights.
            rect.localPosition = rect.localPosition + new Vector3(RandomHelper.Range(0, 100), RandomHelper.Range(0, 100), 0);
            this.CallWithDelay(() =>
            {
                transform.DOMove(targetpos, 1).SetEase(Ease.InSine).OnComplete(() =>
                {
                    GameObjectPoolMgr.S.Recycle(gameObject);
                });
            }, Random.Range(0, 0.4f));
        }

        private string GetSpriteName(int type)
        {
            // The types pair up on three sprites: 1 and 5, 3 and 7, 2 and 6. Any other type yields
            // null.
            switch (type)
            {
                case 1:
                    return "g_20";
                case 3:
                    return "g_14";
                case 2:
                    return "p_8";
                case 5:
                    return "g_20";
                case 7:
                    return "g_14";
                case 6:
                    return "p_8";
                default:
                    return null;
            }

        }
    }

}
