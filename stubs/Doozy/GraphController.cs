// Stand-in of Doozy Nody (Doozy.Engine.Nody): GraphController, found by its controller name; no graph runs here.
using System.Collections.Generic;
using UnityEngine;

namespace Doozy.Engine.Nody
{
    public class GraphController : MonoBehaviour
    {
        static readonly List<GraphController> controllers = new List<GraphController>();

        public string ControllerName = "Unnamed";

        void Awake() { if (!controllers.Contains(this)) controllers.Add(this); }
        void OnDestroy() { controllers.Remove(this); }

        /// <summary>The live controller with this name, or null when there is none.</summary>
        public static GraphController Get(string controllerName)
        {
            controllers.RemoveAll(c => c == null);
            return controllers.Find(c => c.ControllerName == controllerName);
        }
    }
}
