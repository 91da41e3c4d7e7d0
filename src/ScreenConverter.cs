/*
 * Moves a control to fill its containing form and turns that form into a borderless, topmost,
 * maximized window, then puts both back when full screen is switched off. Setting FullScreen acts
 * only when the value actually changes, and it finds the nearest ancestor Form again each time.
 * MakeFullScreen saves the form's border, bounds, window state and topmost flag, plus the
 * control's parent and dock, into fields that RestoreNormalScreen reads later, so a restore is
 * meaningful only after a full-screen switch. When no ancestor Form is found, neither method
 * changes anything, but the flag still flips.
 */
using System.Drawing;
using System.Windows.Forms;


namespace Rensato.Caldavio.Ui.Controls
{
    public class ScreenConverter
    {
        private const int CommandHide = 0;
        private const int CommandShow = 1;
        /// <summary>
        /// Nesting depth of SuspendDrawing calls; redraw is switched off only on the step from 0 to
        /// 1 and back on only when the count returns to 0.
        /// </summary>
        private int suspendCounter;

        private Form parentForm;
        private Control parentControl;
        
        /// <summary>
        /// These fields are written by MakeFullScreen and read back by RestoreNormalScreen.
        /// </summary>
        private FormBorderStyle previousFormBorderStyle;
        private FormWindowState previousFormWindowState;
        private bool previousTopMost;
        private Rectangle previousBounds;
        private Control previousParent;
        private DockStyle previousDockStyle;
        private bool isFullScreen;


        public ScreenConverter(Control parentControl)
        {
            this.parentControl = parentControl;
        }


        public bool FullScreen
        {
            get { return isFullScreen; }
            set
            {
                // Assigning the current value returns early, so setting true twice never
                // overwrites the saved state with the full-screen values.
                if (isFullScreen != value)
                {
                    isFullScreen = value;
                    if(parentControl != null)
                    {
                        // After MakeFullScreen the control is a direct child of the form, so the
                        // lookup still finds that form when restoring.
                        parentForm = FindParentForm();     
                    }

                    if (value)
                    { 
                        MakeFullScreen();
                    }
                    else
                    {
                        RestoreNormalScreen();
                    }
                }
            }
        }


        /// <summary>
        /// The walk starts at the control's parent, not the control itself, and returns the first
        /// Form found, or null when the chain ends without one.
        /// </summary>
        Form FindParentForm()
        {
            Form form = null;
            Control control = parentControl.Parent;
            
            while(control != null)
            {
                if (control is Form)
                {
                    form = control as Form;
                    break;
                }
                control = control.Parent;
            }
            return form;
        }


        void RestoreNormalScreen()
        {
            if(parentForm != null)
            {
                parentForm.SuspendLayout();
                parentControl.SuspendLayout();

                parentForm.TopMost = previousTopMost;
                // The form is still maximized from full screen, so it goes through Normal first
                // and assigning Maximized is then a real change of value.
                if (previousFormWindowState == FormWindowState.Maximized)
                {
                    parentForm.WindowState = FormWindowState.Normal;
                }
                parentForm.WindowState = previousFormWindowState;
                parentForm.FormBorderStyle = previousFormBorderStyle;
                parentForm.Bounds = previousBounds;

                // If the form was the original parent, this adds the control back to the form's
                // own collection.
                if (previousParent != null)
                {
                    previousParent.Controls.Add(parentControl);
                }

                parentControl.Dock = previousDockStyle;
                parentControl.BringToFront();

                parentForm.ResumeLayout();
                parentControl.ResumeLayout();
            }
        }


        void MakeFullScreen()
        {
            if(parentForm != null)
            {
                // Redraw is turned off while the control moves and turned back on at the end.
                SuspendDrawing(parentControl);

                parentForm.SuspendLayout();
                parentControl.SuspendLayout();

                // hide control
                parentControl.Hide();

                // All of this is captured before any property below changes it.
                previousFormBorderStyle = parentForm.FormBorderStyle;
                previousBounds = parentForm.Bounds;
                previousFormWindowState = parentForm.WindowState;
                previousTopMost = parentForm.TopMost;

                parentForm.WindowState = FormWindowState.Maximized;
                parentForm.FormBorderStyle = FormBorderStyle.None;
                parentForm.TopMost = true;

                WinApi.SetWinFullScreen(parentForm.Handle);               

                // Dock and parent are read before the control is moved, so the restore can return
                // it to where it came from.
                previousDockStyle = parentControl.Dock;
                previousParent = parentControl.Parent;

                // Only a control nested deeper is re-parented onto the form; in both branches it
                // fills the form's client area.
                if (parentControl.Parent != parentForm)
                {
                    parentControl.Dock = DockStyle.Fill;
                    parentForm.Controls.Add(parentControl);
                    parentControl.Show();
                }
                else
                {
                    parentControl.Dock = DockStyle.Fill;
                    parentControl.Show();
                }
                // Raises the control above the form's other children in z-order so they do not
                // draw over it.
                parentControl.BringToFront();

                parentControl.ResumeLayout();
                parentForm.ResumeLayout();
                // Pairs with the SuspendDrawing call at the start, so redraw comes back and the
                // control repaints once.
                ResumeDrawing(parentControl);
            }
        }


        /// <summary>
        /// Only the outermost call sends WM_SETREDRAW with false; nested calls just raise the
        /// count.
        /// </summary>
        void SuspendDrawing(Control control)
        {
            if(suspendCounter == 0)
            {
                WinApi.SendMessage(control.Handle, WinApi.WM_SETREDRAW, false, 0);
            }
            suspendCounter++;
        }


        /// <summary>
        /// Example: two suspends leave the count at 2; the first resume drops it to 1 and sends
        /// nothing, and the second reaches 0, turns redraw on and calls Refresh.
        /// </summary>
        void ResumeDrawing(Control control)
        {
            suspendCounter--;
            if(suspendCounter == 0)
            {
                WinApi.SendMessage(control.Handle, WinApi.WM_SETREDRAW, true, 0);
                control.Refresh();
            }
        }
    }
}
