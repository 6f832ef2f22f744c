/*
 * Keeps at most one property dialog open and remembers which report object it edits. A new request
 * closes the previous dialog, and the dialog's closing event clears both fields, so
 * IsPropDialogShown and TargetObject go back to false and null.
 */
using System.Windows;
using System.Windows.Controls;
using Imaging.Reports.ReportObjects;

namespace Imaging.Reports
{
    class PropDialogManager
    {
        private IPropDialog _ShownPropDialog = null;
        private ReportObjectBase _CurrentPropertiesTarget = null;

        public void SetShownPropDialog(IPropDialog dlg, ReportObjectBase targetObj)
        {
            // Returns before touching dlg, so a dialog passed for the target already shown is
            // neither subscribed nor stored.
            if ((_CurrentPropertiesTarget == targetObj) && (IsPropDialogShown))
                // same object as current window, no action needed, reuse dlg
                return;

            if (_ShownPropDialog != null)
                _ShownPropDialog.CloseDialog();   
            
            dlg.OnPropDialogClosing += new PropDialogClosing(dlg_OnPropDialogClosing);
            // These are stored after CloseDialog, so clearing done by the old dialog's closing
            // handler cannot wipe the new values.
            _ShownPropDialog = dlg;
            _CurrentPropertiesTarget = targetObj;
            
        }

        

        void dlg_OnPropDialogClosing(IPropDialog sender)
        {
            _ShownPropDialog = null;
            _CurrentPropertiesTarget = null;
        }


        public ReportObjectBase TargetObject 
        {
            get { return _CurrentPropertiesTarget; }
        }

        public bool IsPropDialogShown
        {
            get
            {
                if (_ShownPropDialog != null)
                    return true;
                else
                    return false;
            }
        }

        public void RefreshPropDialog()
        {
            if (_ShownPropDialog != null)
                _ShownPropDialog.UpdateProps();
        }
    }
}
