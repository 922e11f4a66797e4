// Stand-in of NodeCanvas.Tasks.Actions.SetVariable<T>: an action that sets the blackboard variable named by valueA to valueB's value.
using NodeCanvas.Framework;

namespace NodeCanvas.Tasks.Actions
{
    public class SetVariable<T> : ActionTask
    {
        public BBParameter<T> valueA = new BBParameter<T>();
        public BBParameter<T> valueB = new BBParameter<T>();

        protected override void OnExecute()
        {
            valueA.value = valueB.value;
            if (blackboard != null && !string.IsNullOrEmpty(valueA.name)) blackboard.SetVariableValue(valueA.name, valueB.value);
        }
    }
}
