// Stand-in of ParadoxNotion.Design (ShowIfAttribute): an inspector hint; nothing reads it here.
using System;

namespace ParadoxNotion.Design
{
    [AttributeUsage(AttributeTargets.Field)]
    public class ShowIfAttribute : Attribute
    {
        public ShowIfAttribute(string fieldName, int checkValue) { }
    }
}
