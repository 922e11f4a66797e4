// Stand-in of NodeCanvas.StateMachines (FSM, FSMState, ActionState, FSMConnection, FSMOwner): a state graph that its owner starts in its start state; while it runs it is updated once a frame (UnityEngine.Engine.OnFrame): the state's actions run until they end, then its transitions are checked in order and the first whose condition holds (or that has none) is taken; a finished state without transitions ends the graph at once. FSM.FromJson reads one from a plain JSON file.
using System;
using System.Collections.Generic;
using NodeCanvas.Framework;
using UnityEngine;

namespace NodeCanvas.StateMachines
{
    public partial class FSM : Graph
    {
        public FSMState currentState { get; private set; }

        public void EnterState(FSMState state)
        {
            currentState = state;
            state?.Enter(blackboard);
            if (isRunning && currentState == state && state != null && !state.isRunning && state.outConnections.Count == 0) Stop();
        }

        protected override void OnGraphStarted()
        {
            Engine.OnFrame += UpdateGraph;
            var start = primeNode as FSMState ?? (allNodes.Count > 0 ? allNodes[0] as FSMState : null);
            EnterState(start);
        }

        protected override void OnGraphStoped()
        {
            Engine.OnFrame -= UpdateGraph;
            currentState?.Exit();
            currentState = null;
        }

        void UpdateGraph()
        {
            if (!isRunning) return;
            try
            {
                var state = currentState;
                if (state == null) { Stop(); return; }
                state.Update();
                if (state.isRunning) return;
                foreach (var c in state.outConnections)
                    if (!(c is FSMConnection t) || t.CheckCondition(blackboard)) { EnterState(c.targetNode as FSMState); return; }
                if (state.outConnections.Count == 0) Stop();
            }
            catch (Exception e) { World.Report(e); }
        }
    }

    public class FSMState : Node
    {
        public virtual void Enter(IBlackboard bb) { }
        /// <summary>One frame of the state.</summary>
        public virtual void Update() { }
        public virtual bool isRunning => false;
        public virtual void Exit() { }
    }

    // A state holding a list of actions, run in order when the state is entered.
    public class ActionState : FSMState, ITaskAssignable
    {
        public ActionList actionList = new ActionList();

        public Task task { get => actionList; set => actionList = value as ActionList; }

        public override void Enter(IBlackboard bb) => actionList?.Execute(bb);

        public override void Update() => actionList?.Update();
        public override bool isRunning => actionList != null && actionList.isRunning;

        public override void Exit() => actionList?.EndAction(false);
    }

    // A transition, taken when its condition holds (always when it has none).
    public class FSMConnection : Connection
    {
        public ConditionTask condition;

        public bool CheckCondition(IBlackboard bb) => condition == null || condition.CheckCondition(bb);
    }

    public class FSMOwner : MonoBehaviour
    {
        public FSM graph;
        public Blackboard blackboard;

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
