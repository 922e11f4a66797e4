// Stand-in of ParadoxNotion.Design (ShowIfAttribute): an inspector hint that keeps the field name and value it was given.
using System;

namespace ParadoxNotion.Design
{
    [AttributeUsage(AttributeTargets.Field)]
    public class ShowIfAttribute : Attribute
    {
        public readonly string fieldName;
        public readonly int checkValue;

        public ShowIfAttribute(string fieldName, int checkValue)
        {
            this.fieldName = fieldName;
            this.checkValue = checkValue;
        }
    }
}
