/*
 * Attribute that tags a property with a ColorSetType and an IsContent flag. It can be applied at
 * most once per property and is inherited by overriding properties. Both values are fixed by the
 * constructor and can only be read afterwards.
 */
using System;

namespace Rensato.Caldavio.Ui.Controls
{
    [AttributeUsage(AttributeTargets.Property,
            AllowMultiple = false,
            Inherited = true)]
    public class ColorSetStyle : Attribute
    {
        private readonly ColorSetType type;
        private readonly bool isContent;

        public ColorSetStyle(ColorSetType type, bool isContent)
        {
            this.type = type;
            this.isContent = isContent;
        }

        public ColorSetType Type
        {
            get { return this.type; }
        }

        public bool IsContent
        {
            get { return isContent; }
        }
    }
}
