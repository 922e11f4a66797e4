/*
 * Two static panel containers, a displayed-panel list and an untyped Hashtable pool, that persist
 * across scene loads until code clears them.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace GlobalValues
{
    public class PanelValues
    {

        //变换的Panel资源管理
        public static List<GameObject> DisplayPanelNow = new List<GameObject>();

        //当前使用的Panel和相对应的Hash
        public static Hashtable PanelsPool             = new Hashtable();

    }
}
