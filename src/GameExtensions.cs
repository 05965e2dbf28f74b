/*
 * Resolves game classes by name and rewards the player: CreateHandler turns a table's class name
 * into an instance, which HandlerMgr caches, and FloatImg credits the currency before launching a
 * pooled flying icon.
 */
using System;
using Qarth;
using UnityEngine;

namespace SydaTia.Game
{
    public static class GameExtensions
    {
        public static Sprite FindSprite(this ResLoader loader, string atlasName, string spriteName)
        {
            return Resources.Load<Sprite>(spriteName);
        }

        /// <summary>
        /// An instance of the named class of SydaTia.Game.
        /// </summary>
        public static T CreateHandler<T>(string className) where T : class
        {
            // Type.GetType with a namespace-qualified but not assembly-qualified name searches
            // only the calling assembly and mscorlib. A missing class is logged and yields null,
            // and a class that does not implement T also yields null through the as cast.
            Type type = Type.GetType("SydaTia.Game." + className);
            if (type == null)
            {
                Log.e("No handler class " + className);
                return null;
            }
            return Activator.CreateInstance(type) as T;
        }

        /// <summary>
        /// Credits count of currency type and flies a reward icon from parent to the target.
        /// </summary>
        public static void FloatImg(int type, Transform parent, Vector3 targetpos, BigInteger count, bool useZeroNumber)
        {
            DataClassHandler<GameData>.data.AddCoin(count, type, useZeroNumber);
            GameObjectPoolMgr.S.AddPool("FloatImgCell", ResLoader.Allocate("FloatImgCell").LoadSync("FloatImgCell") as GameObject, 20, 5);
            GameObject cell = GameObjectPoolMgr.S.Allocate("FloatImgCell");
            // Parenting with worldPositionStays false and then zeroing the position makes the icon
            // start at the parent's centre.
            cell.transform.SetParent(parent, false);
            cell.transform.localPosition = Vector3.zero;
            cell.GetComponent<FloatImgCell>().OnInit(type, targetpos, count);
        }
    }
}
