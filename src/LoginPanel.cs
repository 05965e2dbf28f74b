/*
 * Login panel with no members beyond those inherited from BaseLoginPanel.
 */
using DG;
using Qarth;
using UnityEngine;

namespace SydaTia.Game
{
    public class LoginPanel : BaseLoginPanel
    {

    }
}
