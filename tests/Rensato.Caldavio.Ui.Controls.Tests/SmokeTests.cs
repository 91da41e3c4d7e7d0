using System.Windows.Forms;
using Xunit;

namespace Rensato.Caldavio.Ui.Controls.Tests
{
    public class SmokeTests
    {
        [Fact]
        public void Flash()
        {
            using (var form = new MetroForm())
            {
                form.Show();
                Assert.False(FlashWindow.Flash(form, 3));
                var tl = new TimeLine();
                form.Controls.Add(tl);
                tl.BeginUpdate(); tl.EndUpdate();
            }
        }
    }
}
