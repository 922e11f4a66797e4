// Stand-in of NodeCanvas.StateMachines (FSM, FSMState, ActionState, FSMOwner): a state graph whose start state runs its actions when its owner starts it; FSM.FromJson reads one from a plain JSON file.
using System.Collections.Generic;
using NodeCanvas.Framework;
using UnityEngine;

namespace NodeCanvas.StateMachines
{
    public partial class FSM : Graph
    {
        public FSMState currentState { get; private set; }

        public List<FSMState> GetAllStates() => allNodes.FindAll(n => n is FSMState).ConvertAll(n => (FSMState)n);

        public void EnterState(FSMState state)
        {
            currentState = state;
            state?.Enter(blackboard);
        }

        protected override void OnGraphStarted()
        {
            var start = primeNode as FSMState ?? (allNodes.Count > 0 ? allNodes[0] as FSMState : null);
            EnterState(start);
        }

        protected override void OnGraphStoped()
        {
            currentState = null;
        }
    }

    public class FSMState : Node
    {
        public virtual void Enter(IBlackboard bb) { }
    }

    // A state holding a list of actions, run in order when the state is entered.
    public class ActionState : FSMState, ITaskAssignable
    {
        public ActionList actionList = new ActionList();

        public Task task { get => actionList; set => actionList = value as ActionList; }

        public override void Enter(IBlackboard bb) => actionList?.Execute(bb);
    }

    public class FSMOwner : MonoBehaviour
    {
        public FSM graph;
        public Blackboard blackboard;

        public FSM behaviour => graph;
        public bool isRunning => graph != null && graph.isRunning;

        public void StartBehaviour()
        {
            if (graph == null || graph.isRunning) return;
            graph.StartGraph(blackboard != null ? blackboard : (IBlackboard)graph.localBlackboard);
        }

        public void StopBehaviour()
        {
            if (graph != null) graph.Stop();
        }
    }
}
