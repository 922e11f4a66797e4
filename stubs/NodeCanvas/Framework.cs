// Stand-in of NodeCanvas.Framework (Graph, Node, Connection, tasks, BBParameter, Blackboard, Variable): a graph of numbered nodes joined by connections, whose action nodes run their actions (one after another, each until it ends) against a blackboard of named variables, and whose condition tasks are checked on demand.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace NodeCanvas.Framework
{
    public abstract class Graph : ScriptableObject
    {
        public List<Node> allNodes = new List<Node>();
        public Node primeNode;
        public readonly BlackboardSource localBlackboard = new BlackboardSource();
        public IBlackboard blackboard { get; set; }
        public bool isRunning { get; private set; }

        public Node GetNodeWithID(int searchID) => allNodes.Find(n => n != null && n.ID == searchID);

        public void StartGraph(IBlackboard newBlackboard)
        {
            blackboard = newBlackboard ?? localBlackboard;
            isRunning = true;
            OnGraphStarted();
        }

        public void Stop()
        {
            if (!isRunning) return;
            isRunning = false;
            OnGraphStoped();
        }

        protected virtual void OnGraphStarted() { }
        protected virtual void OnGraphStoped() { }
    }

    public abstract class Node
    {
        public int ID { get; set; }
        public virtual string name { get; set; }
        public List<Connection> inConnections { get; } = new List<Connection>();
        public List<Connection> outConnections { get; } = new List<Connection>();
    }

    public class Connection
    {
        public Node sourceNode { get; set; }
        public Node targetNode { get; set; }
    }

    public interface ITaskAssignable
    {
        Task task { get; set; }
    }

    public abstract class Task
    {
        public IBlackboard blackboard { get; set; }
    }

    // An action runs from Execute until it calls EndAction; one that waits is updated once a frame by its graph.
    public abstract class ActionTask : Task
    {
        public bool isRunning { get; private set; }

        public void Execute(IBlackboard bb)
        {
            blackboard = bb;
            isRunning = true;
            OnExecute();
        }

        public void Update()
        {
            if (isRunning) OnUpdate();
        }

        public void EndAction(bool success = true) => isRunning = false;

        protected virtual void OnExecute() { }
        protected virtual void OnUpdate() { }
    }

    // Runs its actions in order, each after the one before has ended; ends after the last. EndAction (its graph
    // stopping) abandons the rest.
    public class ActionList : ActionTask
    {
        public List<ActionTask> actions = new List<ActionTask>();
        int index, run;

        protected override void OnExecute()
        {
            index = 0;
            run++;
            RunOn();
        }

        protected override void OnUpdate()
        {
            actions[index].Update();
            if (!actions[index].isRunning) { index++; RunOn(); }
        }

        void RunOn()
        {
            int thisRun = run;
            for (; index < actions.Count; index++)
            {
                if (actions[index] == null) continue;
                actions[index].Execute(blackboard);
                if (thisRun != run || !isRunning) return;    // an action stopped (and perhaps restarted) the graph
                if (actions[index].isRunning) return;
            }
            EndAction();
        }
    }

    public abstract class ConditionTask : Task
    {
        public bool CheckCondition(IBlackboard bb)
        {
            blackboard = bb;
            return OnCheck();
        }

        protected virtual bool OnCheck() => true;
    }

    public abstract class BBParameter
    {
        public string name { get; set; }
        public abstract object objectValue { get; set; }
    }

    public class BBParameter<T> : BBParameter
    {
        public BBParameter() { }
        public T value { get; set; }
        public override object objectValue { get => value; set => this.value = value is T t ? t : default; }
    }

    public abstract class Variable
    {
        public object value { get => GetValueBoxed(); set => SetValueBoxed(value); }
        protected abstract object GetValueBoxed();
        protected abstract void SetValueBoxed(object newValue);
    }

    public class Variable<T> : Variable
    {
        public new T value { get; set; }
        protected override object GetValueBoxed() => value;
        protected override void SetValueBoxed(object newValue) => value = newValue is T t ? t : default;
    }

    public interface IBlackboard
    {
        Variable SetVariableValue(string varName, object value);
    }

    // A blackboard kept in memory (a graph's own, or the one inside a Blackboard component).
    public class BlackboardSource : IBlackboard
    {
        public Dictionary<string, Variable> variables { get; } = new Dictionary<string, Variable>();

        public Variable GetVariable(string varName) => varName != null && variables.TryGetValue(varName, out var v) ? v : null;

        // Sets an existing variable, or adds one of the value's type when there is none.
        public Variable SetVariableValue(string varName, object value)
        {
            var v = GetVariable(varName);
            if (v == null)
            {
                var type = typeof(Variable<>).MakeGenericType(value?.GetType() ?? typeof(object));
                v = (Variable)Activator.CreateInstance(type);
                variables[varName] = v;
            }
            v.value = value;
            return v;
        }
    }

    public class Blackboard : MonoBehaviour, IBlackboard
    {
        readonly BlackboardSource source = new BlackboardSource();
        public Variable SetVariableValue(string varName, object value) => source.SetVariableValue(varName, value);
    }
}
