/*
 * Social singleton exposing InitSocialModule, whose body is empty.
 */
using SydaTia.Game;
using Qarth;
using UnityEngine;

namespace SydaTia.Game
{
    public class SocialModule : TSingleton<SocialModule>
    {

        public void InitSocialModule()
        {

        }
    }
}
