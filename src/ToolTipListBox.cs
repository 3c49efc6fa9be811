using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace Selvivex.SlideStitcher
{
	/// <summary>
	/// A ListBox that will display each of it tooltips when they hover over it.
	/// </summary>
	
	public class ToolTipListBox : ListBox
	{
		private ToolTip _toolTip;
		/// <summary>
		/// Index of the row last under the pointer, or -1 before any hover. It is set only on mouse
		/// move, not by clicking or keyboard selection.
		/// </summary>
		private int		_lastIndex;

		[DllImport("gdi32.dll")]
		public static extern int GetTextExtentPoint32 (IntPtr hdc, String str, int len, ref SIZE size); 

		[DllImport("user32.dll")]
		public static extern IntPtr GetDC(IntPtr hWnd); 

		[DllImport("user32.dll")]
		public static extern int ReleaseDC(IntPtr hWnd, IntPtr hdc); 

		/// <summary>
		/// Returns the row last hovered, not the ListBox selection, or null if that index is no
		/// longer in range.
		/// </summary>
		public object LastSelectedItem
		{
			get 
			{
				object result = null; 
			
				// Rows can be removed after the hover, so the stored index is range-checked on
				// every read.
				if (_lastIndex >= 0 && _lastIndex < this.Items.Count)
				{
					result = this.Items[_lastIndex];
				}

				return result;
			}
		}


		public int LastSelectedIndex
		{
			get 
			{
				int result = -1; 
			
				if (_lastIndex >= 0 && _lastIndex < this.Items.Count)
				{
					result = _lastIndex;
				}

				return result;
			}
		}

		public void RemoveLastSelectedItem()
		{
			if (_lastIndex >= 0 && _lastIndex < this.Items.Count)
			{
				this.Items.RemoveAt(_lastIndex); 
			}
		}
		
        public ToolTipListBox()
        {
			_lastIndex = -1;

            _toolTip = new ToolTip();
            _toolTip.InitialDelay = 1000;
            _toolTip.ShowAlways = true;
            _toolTip.ReshowDelay = 2000;
            _toolTip.AutoPopDelay = 5000;

            this.MouseMove += new MouseEventHandler(ToolTipListBox_MouseMove);
			this.MouseDown += new MouseEventHandler(ToolTipListBox_MouseDown);
        }

        private void ToolTipListBox_MouseMove(object sender, MouseEventArgs e)
        {
            int index;

            index = this.IndexFromPoint(e.X, e.Y);

            // Measures only when the pointer enters a different row, not on every move within the
            // same row.
            if (index != -1 && _lastIndex != index)
            {
                string text;
                IntPtr hdc; 
                SIZE   textSize = new SIZE(); 

                text = this.Items[index].ToString();

                // Use the ListBox HWnd to retrieve the DC the win32 way
                hdc = GetDC(this.Handle);

                // Pass the DC to the function and retrieve string length information
                GetTextExtentPoint32(hdc, text, text.Length, ref textSize);
  
                // Release
                ReleaseDC(this.Handle, hdc); 

                // Shows a tooltip only when the text is wider than the box. A 300-pixel label in a
                // 200-pixel box gets one; a 150-pixel label does not.
                if(this.Width < textSize.cx)
                {
					_toolTip.SetToolTip(this, text);
				}
				else
				{
					// An empty tip clears the previous row's tooltip.
					_toolTip.SetToolTip(this, "");
				}

                _lastIndex = index;
            }
        }

        private void ToolTipListBox_MouseDown(object sender, MouseEventArgs e)
        {
            int index;

			index = this.IndexFromPoint(e.X, e.Y);
        	
			// make sure the right mouse button is down
			if (index >= 0 && index < this.Items.Count  && e.Button == MouseButtons.Right)
			{
				// If the selected item is not already selected, select it
				if (!this.GetSelected(index))
				{
					this.ClearSelected();
				}

				this.SetSelected(index, true);
			}
        }

		/// <summary>
		/// Matches the Win32 SIZE layout of two ints, filled by GetTextExtentPoint32.
		/// </summary>
		public struct SIZE
		{
			public int cx; 
			public int cy; 
		}
	}
}
