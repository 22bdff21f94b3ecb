using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace RemovableMediaChartsUserControl
{
    /// <summary>
    /// Text column whose cells take a column index of 0, 1 or 2 while typing.
    /// </summary>
    public class DataGridNumericColumnForColumn : DataGridTextColumn
    {
        protected override object PrepareCellForEdit(FrameworkElement editingElement, RoutedEventArgs editingEventArgs)
        {
            (editingElement as TextBox).PreviewTextInput += Edit_PreviewTextInput;
            DataObject.AddPastingHandler((editingElement as TextBox), new DataObjectPastingEventHandler(OnPaste));
            return (base.PrepareCellForEdit(editingElement, editingEventArgs));
        }
        /// <summary>
        /// The paste is cancelled unless its text parses as an Int32. With no text data, GetData
        /// returns null, which converts to 0, so that paste is not cancelled.
        /// </summary>
        private void OnPaste(object sender, DataObjectPastingEventArgs e)
        {
            Object data = e.SourceDataObject.GetData(DataFormats.Text);
            if (IsDataNumeric(data) == false)
                e.CancelCommand();
        }

        /// <summary>
        /// Handled true discards the typed text. Non-numeric text and numbers outside 0..2 set it.
        /// </summary>
        private void Edit_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            Boolean boolTextIsNumeric = !IsDataNumeric(e.Text);
            if (boolTextIsNumeric == false)
            {
                // check if this is a valid m_int room count
                int intTextNumeric = System.Convert.ToInt32(e.Text);
                if ((intTextNumeric < 0) || (intTextNumeric > 2))
                {
                    MessageBox.Show("Column can be 0, 1 or 2.", "Error", MessageBoxButton.OK, MessageBoxImage.Error, MessageBoxResult.OK);
                    boolTextIsNumeric = true;
                }
            }
            e.Handled = boolTextIsNumeric;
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
