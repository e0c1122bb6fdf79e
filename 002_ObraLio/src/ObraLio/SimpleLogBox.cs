/*
 * Displays a rolling, colored log in a docked rich text box. Every colored append goes through
 * AddColorText, which colors only the new span and drops the oldest line at the size limit. The
 * level methods add a time stamp, a label and a fixed color, and AddData either appends raw text
 * or dumps bytes through AddHexData. The other public methods pass straight to the box.
 */
using System;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

namespace ObraLio {
   public partial class SimpleLogBox : UserControl {
      public SimpleLogBox() {
         InitializeComponent();
      }

      /// <summary>
      /// With 200, trimming starts once the last character sits on line index 200.
      /// </summary>
      public int MaxLinesToDisplay { get; set; } = 200;

      public void AddColorText(String textToAdd, Color TextColor) {
         // Captured before appending, so the selection covers only the new text: with 10 existing
         // characters and "ab", characters 10 to 11 are colored.
         var start = Rtb.TextLength;
         var len = textToAdd.Length;

         Rtb.AppendText(textToAdd);
         Rtb.SelectionStart = start;
         Rtb.SelectionLength = len;
         Rtb.SelectionColor = TextColor;
         Rtb.Select(start + len, 0);

         // trim lines from the start to display no more than MaxLinesToDisplay lines
         if (Rtb.GetLineFromCharIndex(Rtb.Text.Length - 1) >= MaxLinesToDisplay) {
            // Selects and deletes the whole first line, newline included; only one line goes per
            // call, so a multi-line append can exceed the limit.
            Rtb.Select(0, Rtb.GetFirstCharIndexFromLine(1));
            Rtb.SelectedText = "";
         }
         // Leaves the caret at the end.
         Rtb.SelectionStart = Rtb.Text.Length;
      }

      public void Clear() { Rtb.Clear(); }
      public void AppendText(string TextToAppend) { Rtb.AppendText(TextToAppend); }
      public void SelectAll() { Rtb.SelectAll(); }
      public void SelectionColor(Color DesiredSelectionColor) { Rtb.SelectionColor = DesiredSelectionColor; }

      public void AddError(string log) {
         var t = DateTime.Now.ToString("hh:mm:ss") + " ERROR: " + log + "\n";
         AddColorText(t, Color.Red);
      }

      public void AddInfo(string log) {
         var t = DateTime.Now.ToString("hh:mm:ss") + " INFO: " + log + "\n";
         AddColorText(t, Color.Cyan);
      }

      public void AddEvent(string log) {
         var t = DateTime.Now.ToString("hh:mm:ss") + " INFO: " + log + "\n";
         AddColorText(t, Color.Lime);
      }

      public void AddWarning(string log) {
         var t = DateTime.Now.ToString("hh:mm:ss") + " WARNING: " + log + "\n";
         AddColorText(t, Color.Yellow);
      }

      public void AddData(string data, Color color, bool hex = false) {
         if (!hex) AddColorText(data, color);
         else {
            // Only the first 16 bytes are dumped, the AddHexData default.
            var bytearray = Encoding.ASCII.GetBytes(data);
            AddHexData(bytearray, color);
         }
      }

      /// <summary>
      /// Insert data into log.
      /// Adds hex value (8 bytes per line) of the first <paramref name="numberofcharcterstoadd"/> bytes
      /// and text value
      /// </summary>
      /// <param name="dataToAdd">Byte array of data to log</param>
      public void AddHexData(byte[] dataToAdd, Color color, int numberofcharcterstoadd = 16) {
         if (numberofcharcterstoadd > dataToAdd.Length) numberofcharcterstoadd = dataToAdd.Length;
         var i = 0;
         var hexAscii = "";
         var ascii = "";
         while (i < numberofcharcterstoadd) {
            hexAscii += string.Format("{0:x2} ", dataToAdd[i]);
            // Bytes 32 to 127 show as characters and all others as a dot.
            if (dataToAdd[i] >= 32 & dataToAdd[i] <= 127)
               ascii += Convert.ToChar(dataToAdd[i]).ToString();
            else {
               ascii += ".";
            }

            i++;
            // After every eighth byte, the row's hex and text parts are written and both buffers
            // restart.
            if ((i & 0x7) == 0) {
               hexAscii += " ";
               AddColorText(hexAscii, Color.Cyan);
               if (ascii.Length > 8) 
                  ascii += ascii.Length;
               AddColorText(ascii + "\n", color);

               // reset
               hexAscii = "";
               ascii = "";
            }
         }

         // pad a last partial line with dashes
         if ((i & 0x07) == 0) return;
         // With 3 bytes left, padd is 15: 14 dashes plus two spaces give 25 characters, the width
         // of a full row.
         var padd = (8 - (i & 0x07)) * 3;
         for (i = 0; i < padd - 1; i++) {
            hexAscii += "-";
         }
         hexAscii += "  ";

         AddColorText(hexAscii, Color.Cyan);
         AddColorText(ascii + "\n", color);
      }
   }
}
