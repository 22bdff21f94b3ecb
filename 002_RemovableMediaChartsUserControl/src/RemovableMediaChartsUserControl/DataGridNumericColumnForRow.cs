using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace RemovableMediaChartsUserControl
{
    /// <summary>
    /// Text column whose cells take a row index of 0 or 1 while typing.
    /// </summary>
    public class DataGridNumericColumnForRow : DataGridTextColumn
    {
        /// <summary>
        /// The handlers are attached to the editing TextBox each time a cell enters edit mode.
        /// </summary>
        protected override object PrepareCellForEdit(FrameworkElement editingElement, RoutedEventArgs editingEventArgs)
        {
            (editingElement as TextBox).PreviewTextInput += Edit_PreviewTextInput;
            DataObject.AddPastingHandler((editingElement as TextBox), new DataObjectPastingEventHandler(OnPaste));
            return (base.PrepareCellForEdit(editingElement, editingEventArgs));
        }

        /// <summary>
        /// The paste is cancelled unless the cell's text, with the pasted text in place of the
        /// selection, parses as an Int32 in 0..1.
        /// </summary>
        private void OnPaste(object sender, DataObjectPastingEventArgs e)
        {
            string stringText = GetTextAfterInput(sender, e.SourceDataObject.GetData(DataFormats.Text));
            if (IsDataNumeric(stringText) == false || System.Convert.ToInt32(stringText) < 0 || System.Convert.ToInt32(stringText) > 1)
                e.CancelCommand();
        }

        /// <summary>
        /// Handled true discards the typed text. The cell's whole text after the input is checked:
        /// non-numeric text and numbers outside 0..1 set it.
        /// </summary>
        private void Edit_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            string stringText = GetTextAfterInput(sender, e.Text);
            Boolean boolTextIsInvalid = !IsDataNumeric(stringText);
            if (boolTextIsInvalid == false)
            {
                // check if this is a valid m_int room count
                int intTextNumeric = System.Convert.ToInt32(stringText);
                if ((intTextNumeric < 0) || (intTextNumeric > 1))
                {
                    MessageBox.Show("Row can be 0 or 1.", "Error", MessageBoxButton.OK, MessageBoxImage.Error, MessageBoxResult.OK);
                    boolTextIsInvalid = true;
                }
            }
            e.Handled = boolTextIsInvalid;
        }

        /// <summary>
        /// The text of the editing TextBox once the input replaces its selection at the caret.
        /// </summary>
        private string GetTextAfterInput(object sender, Object data)
        {
            TextBox TextBoxEditing = (TextBox)sender;
            return (TextBoxEditing.Text.Remove(TextBoxEditing.SelectionStart, TextBoxEditing.SelectionLength).Insert(TextBoxEditing.SelectionStart, System.Convert.ToString(data)));
        }

        /// <summary>
        /// Convert.ToInt32 accepts a sign and surrounding white space, so " -1" counts as numeric;
        /// null converts to 0.
        /// </summary>
        private Boolean IsDataNumeric(Object data)
        {
            try
            {
                System.Convert.ToInt32(data);
                return (true);
            }
            catch
            {
                return (false);
            }
        }
    }
}
