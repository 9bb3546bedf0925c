namespace SolmeZa.Dialogs
{
    /// <summary>
    /// The values are implicit, 0 to 3, in declaration order.
    /// </summary>
    public enum DialogStyeE
    {
        // The dialog window style replaces the system dialog window.
        FixedSingleE,
        // The dialog window style replaces the system dialog window.
        SizableE,
        // the window style is flexible but the dialog is modal.
        ModalDialogE,
        // A fixed dialog that asks the user something and is shown modal.
        QueryDialogE,
    }
}
