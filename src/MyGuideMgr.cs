/*
 * Singleton holding the shared delegate that finishes guide hints by id.
 */
using System;
using Qarth;
namespace SydaTia.Game
{
    public class MyGuideMgr : TMonoSingleton<MyGuideMgr>
    {
        public Action<int> MyGuideDel;
    }
}
