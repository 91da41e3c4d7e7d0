using System.Windows.Forms;

namespace Rensato.Caldavio.Ui.Controls
{
    /// <summary>
    /// A tab host driven by TabControlMessageFilter's shortcuts and edited by ITabControlDesigner.
    /// </summary>
    public interface ITabControl
    {
        TabControl TabControl { get; }

        void SelectNextMenu(bool isForward);

        void SelectPreviousTab();

        void CloseCurrentTab();

        void PerformClickAddButton();
    }
}
