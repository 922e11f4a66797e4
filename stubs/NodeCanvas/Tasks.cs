// Stand-in of NodeCanvas.Tasks: the actions SetVariable<T> (sets a blackboard variable), ExecuteFunction (calls a method), MecanimPlayAnimation (plays an Animator state and waits until it has played) and the conditions CheckField (a field's value) and CheckFunction (a method's result); the objects they work on are reached through member paths from a type's static members.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using NodeCanvas.Framework;
using UnityEngine;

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
            EndAction();
        }
    }

    public class ExecuteFunction : ActionTask
    {
        public MemberPath function;
        public object[] args = new object[0];

        protected override void OnExecute()
        {
            function.Invoke(args);
            EndAction();
        }
    }

    // Plays the state named by stateName on the Animator that animator leads to; ends when the state has played
    // (at once when there is no Animator, no state name, or the Animator is off or lacks the state).
    public class MecanimPlayAnimation : ActionTask
    {
        public MemberPath animator, stateName;
        Animator playing;
        string state;
        bool entered;

        protected override void OnExecute()
        {
            playing = animator.Get() as Animator;
            state = stateName.Get() as string;
            entered = false;
            if (playing == null || string.IsNullOrEmpty(state) || !playing.isActiveAndEnabled || !playing.HasState(0, Animator.StringToHash(state))) { EndAction(); return; }
            playing.Play(state);
        }

        protected override void OnUpdate()
        {
            if (playing == null || !playing.isActiveAndEnabled) { EndAction(); return; }
            if (playing.GetNextAnimatorStateInfo(0).IsName(state)) return;
            var info = playing.GetCurrentAnimatorStateInfo(0);
            if (info.IsName(state)) { entered = true; if (info.normalizedTime >= 1f) EndAction(); }
            else if (entered) EndAction();
        }
    }
}

namespace NodeCanvas.Tasks.Conditions
{
    public class CheckField : ConditionTask
    {
        public MemberPath field;
        public object checkValue;

        protected override bool OnCheck() => Equals(field.Get(), checkValue);
    }

    // The method's result compared with checkValue: "EqualTo" (the default), "LessThan", "LessOrEqualTo", "GreaterThan" or "GreaterOrEqualTo".
    public class CheckFunction : ConditionTask
    {
        public MemberPath function;
        public object[] args = new object[0];
        public object checkValue;
        public string checkType = "EqualTo";

        protected override bool OnCheck()
        {
            var result = function.Invoke(args);
            if (checkType == "EqualTo") return Equals(result, checkValue);
            int c = Comparer.Default.Compare(result, checkValue);
            return checkType switch
            {
                "LessThan" => c < 0,
                "LessOrEqualTo" => c <= 0,
                "GreaterThan" => c > 0,
                "GreaterOrEqualTo" => c >= 0,
                _ => throw new InvalidOperationException("CheckFunction: unknown checkType " + checkType),
            };
        }
    }
}

namespace NodeCanvas.Framework
{
    // A member reached from a type's static members: "GlobalValues.GameValues.FightManager.CheckEnemyDead" is the type
    // GlobalValues.GameValues, its static field FightManager, then that object's method CheckEnemyDead. The members
    // are looked up once (Parse); their values are read each time.
    public sealed class MemberPath
    {
        readonly string path;
        readonly MemberInfo[] members;

        MemberPath(string path, MemberInfo[] members) { this.path = path; this.members = members; }

        /// <summary>The type of the value the path leads to (a method's return type, or its parameters' types with ParameterTypes).</summary>
        public Type ValueType => members[^1] switch { FieldInfo f => f.FieldType, PropertyInfo p => p.PropertyType, MethodInfo m => m.ReturnType, _ => null };
        public Type[] ParameterTypes => members[^1] is MethodInfo m ? m.GetParameters().Select(p => p.ParameterType).ToArray() : new Type[0];

        /// <summary>The path's members; the last one is a method with argCount parameters when argCount &gt;= 0.</summary>
        public static MemberPath Parse(string path, int argCount = -1)
        {
            var parts = (path ?? "").Split('.');
            for (int n = parts.Length - 1; n >= 1; n--)
            {
                var type = FindType(string.Join(".", parts, 0, n));
                if (type == null) continue;
                var members = new List<MemberInfo>();
                bool isStatic = true;
                for (int i = n; i < parts.Length; i++)
                {
                    var flags = BindingFlags.Public | (isStatic ? BindingFlags.Static : BindingFlags.Instance);
                    MemberInfo m = i == parts.Length - 1 && argCount >= 0
                        ? type.GetMethods(flags).FirstOrDefault(x => x.Name == parts[i] && x.GetParameters().Length == argCount)
                        : (MemberInfo)type.GetField(parts[i], flags) ?? type.GetProperty(parts[i], flags);
                    if (m == null) throw new FormatException("No member " + parts[i] + (argCount >= 0 && i == parts.Length - 1 ? " with " + argCount + " parameters" : "") + " on " + type.FullName + " (" + path + ")");
                    members.Add(m);
                    type = m is FieldInfo f ? f.FieldType : m is PropertyInfo p ? p.PropertyType : null;
                    isStatic = false;
                }
                return new MemberPath(path, members.ToArray());
            }
            throw new FormatException("No type at the start of " + path);
        }

        /// <summary>The value the path leads to (all members are fields or properties).</summary>
        public object Get() => Walk(members.Length);

        /// <summary>Calls the path's method on the object the path leads to, with the arguments.</summary>
        public object Invoke(object[] args)
        {
            var target = Walk(members.Length - 1);
            var method = (MethodInfo)members[^1];
            if (target == null && !method.IsStatic) throw new NullReferenceException(path + ": nothing to call it on");
            return method.Invoke(target, args);
        }

        object Walk(int count)
        {
            object o = null;
            for (int i = 0; i < count; i++)
            {
                if (i > 0 && o == null) throw new NullReferenceException(path + ": " + members[i - 1].Name + " is null");
                o = members[i] is FieldInfo f ? f.GetValue(o) : ((PropertyInfo)members[i]).GetValue(o);
            }
            return o;
        }

        static Type FindType(string name)
        {
            foreach (var asm in AppDomain.CurrentDomain.GetAssemblies())
            {
                var t = asm.GetType(name);
                if (t != null) return t;
            }
            return null;
        }
    }
}
