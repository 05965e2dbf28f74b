/*
 * Runs the parameterless Function callback every frame while it is set; Awake stores this
 * component in static Instance so other code can assign it.
 */
using UnityEngine;
public delegate void function();
namespace SydaTia.Game
{
    public class FunctionDelegate : MonoBehaviour {
        public static FunctionDelegate Instance;
        public function Function;
    	void Awake ()
        {
            Instance = this;
    	}
    	

    	void Update ()
        {
            if(Function != null)
            {
                Function();
            }
    	}
    }
}
