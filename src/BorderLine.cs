using System;

namespace Rensato.Caldavio.Ui.Controls
{
    /// <summary>
    /// Edges of a control on which a border line is drawn; the values combine as flags.
    /// </summary>
    [Flags]
    public enum BorderLine
    {
        Left = 1,
        Right = 2,
        Top = 4,
        Bottom = 8
    }
}
