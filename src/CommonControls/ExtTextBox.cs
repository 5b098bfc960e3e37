/*
 * Shows a binary number as a row of four-digit TextBoxes, four blocks for Byte16 and eight for
 * Byte32, and converts between those digits and a decimal string through the Text property.
 * LoadTextBoxType picks which blocks are visible and lists them by position in SortedTextList.
 * Block_Enter records the focused position in TxtIndex, which Block_KeyPress and ProcessCmdKey use
 * to overwrite digits in place and to move the caret across block borders. Only 0 and 1 can be
 * typed, and backspace turns a digit into 0 rather than removing it, so blocks normally keep four
 * characters. Each block's TextChanged is relayed as TextValueChanged unless isLoading is set.
 */
#region Using Directives

using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

#endregion

namespace ScopePanel.CommonControls
{
	/// <summary>
	///    The  ExtTextBox class implements properties and methods
	///   to handle a binary value entry made of blocks of four text boxes
	/// </summary>
	public class ExtTextBox : UserControl
	{
		/// <summary>
		/// Scratch reference to the block that raised the latest Enter, Leave or KeyPress event.
		/// </summary>
		private TextBox txtBlock;
		/// <summary>
		/// Key in SortedTextList of the block being edited. Block_Enter sets it from the block's
		/// Tag, and typing past a block's end or backspacing from its start moves it by one.
		/// </summary>
		private int TxtIndex;
		private IContainer components;
		/// <summary>
		/// Key codes that ProcessCmdKey swallows. Init fills it with every code from 32 to 126 that
		/// is not in numericList, not 96 to 105, and not 48, 49, 37, 39 or 46.
		/// </summary>
		private readonly List<IntPtr> alphaList = new List<IntPtr>();
		/// <summary>
		/// Key codes 50 to 57, also swallowed by ProcessCmdKey.
		/// </summary>
		private readonly List<IntPtr> numericList = new List<IntPtr>();
		/// <summary>
		/// Keys run 0..3 for Byte16 or 0..7 for Byte32 and match each block's Tag, so TxtIndex can
		/// index the list directly.
		/// </summary>
		private readonly SortedList<int, TextBox> SortedTextList = new SortedList<int, TextBox>(); // container for the text boxes 
		/// <summary>
		/// While true, Block_TextChanged does not raise TextValueChanged.
		/// </summary>
		private bool isLoading;
		/// <summary>
		/// Number of blocks in use; the last valid TxtIndex is BlockLength - 1.
		/// </summary>
		private int BlockLength = Constants.TEXTBLOCK_WIDTH_16;
		private TextBoxType textBoxType = TextBoxType.Byte16;
		private TextBox txtBlock4;
		private TextBox txtBlock3;
		private TextBox txtBlock2;
		private TextBox txtBlock1;
		private TextBox txtBlock5;
		private TextBox txtBlock6;
		private TextBox txtBlock7;
		private TextBox txtBlock8;

		/// <summary>   
		/// Constructor for  ExtTextBox class.
		/// </summary>
		public ExtTextBox()
		{
			// The blocks must exist before Init tags them and before LoadTextBoxType lists and
			// resets them.
			InitializeComponent();
			Init();
			LoadTextBoxType();
		}

		/// <summary>
		/// The Event handler
		/// </summary>
		public event EventHandler  TextValueChanged;

		/// <summary>
		/// Initializes the Global variables such as the list containing Alpha and Numeric character
		/// </summary>
		private void Init()
		{
			// Each Tag is the block's position, which Block_Enter reads back into TxtIndex.
			txtBlock1.Tag = 0;
			txtBlock2.Tag = 1;
			txtBlock3.Tag = 2;
			txtBlock4.Tag = 3;
			txtBlock5.Tag = 4;
			txtBlock6.Tag = 5;
			txtBlock7.Tag = 6;
			txtBlock8.Tag = 7;

			// populate alpha numeric list
			for (int i = 50; i < (50 + 8); i++)
			{
				numericList.Add(new IntPtr(i));
			}

			var numPadKeys = new List<int>();

			// Codes 96 to 105 are collected only so they can be kept out of alphaList.
			for (int i = (96); i < (96 + 10); i++)
			{
				numPadKeys.Add(i);
			}

			for (int i = 32; i < 127; i++)
			{
				if (!numericList.Contains(new IntPtr(i)) && !numPadKeys.Contains(i)
				&& i != 48 && i != 49 && i != 37 && i != 39 && i != 46)
				{
					alphaList.Add(new IntPtr(i));
				}
			}// for
		}

		/// <summary>
		/// Method to load the TextBox type
		/// </summary>
		private void LoadTextBoxType()
		{
			// ResetTextBoxValues clears IsLoading when it finishes, so only the reset itself runs
			// without TextValueChanged. The later steps change visibility, the list and sizes, not
			// text.
			IsLoading = true;
			// The list is rebuilt from scratch because SortedList.Add throws on a duplicate key.
			SortedTextList.Clear();

			ResetTextBoxValues();

			switch (TextBoxType)
			{
				// txtBlock1 is never hidden, so it is not touched here. Blocks 5 to 8 are hidden
				// and left out of the list.
				case TextBoxType.Byte16:
					txtBlock2.Visible = true;
					txtBlock3.Visible = true;
					txtBlock4.Visible = true;
					txtBlock5.Visible = false;
					txtBlock6.Visible = false;
					txtBlock7.Visible = false;
					txtBlock8.Visible = false;

					SortedTextList.Add(0, txtBlock1);
					SortedTextList.Add(1, txtBlock2);
					SortedTextList.Add(2, txtBlock3);
					SortedTextList.Add(3, txtBlock4);
					BlockLength = Constants.TEXTBLOCK_WIDTH_16;
					break;

				case TextBoxType.Byte32:
					txtBlock2.Visible = true;
					txtBlock3.Visible = true;
					txtBlock4.Visible = true;
					txtBlock5.Visible = true;
					txtBlock6.Visible = true;
					txtBlock7.Visible = true;
					txtBlock8.Visible = true;

					SortedTextList.Add(0, txtBlock1);
					SortedTextList.Add(1, txtBlock2);
					SortedTextList.Add(2, txtBlock3);
					SortedTextList.Add(3, txtBlock4);
					SortedTextList.Add(4, txtBlock5);
					SortedTextList.Add(5, txtBlock6);
					SortedTextList.Add(6, txtBlock7);
					SortedTextList.Add(7, txtBlock8);
					BlockLength = Constants.TEXTBLOCK_WIDTH_32;
					break;
			}// switch

			// Width bounds depend on the new type, so the size is checked again.
			RedrawControlSize();
			IsLoading = false;
		}// LoadTextBoxType

		/// <summary>
		/// Method to Reset the TextBox values
		/// </summary>
		private void ResetTextBoxValues()
		{
			// Writes the default text to all eight blocks, hidden ones included, without raising
			// TextValueChanged.
			IsLoading = true;
			txtBlock1.Text = Constants.DEFAULT_TEXTBOX_VALUE;
			txtBlock2.Text = Constants.DEFAULT_TEXTBOX_VALUE;
			txtBlock3.Text = Constants.DEFAULT_TEXTBOX_VALUE;
			txtBlock4.Text = Constants.DEFAULT_TEXTBOX_VALUE;
			txtBlock5.Text = Constants.DEFAULT_TEXTBOX_VALUE;
			txtBlock6.Text = Constants.DEFAULT_TEXTBOX_VALUE;
			txtBlock7.Text = Constants.DEFAULT_TEXTBOX_VALUE;
			txtBlock8.Text = Constants.DEFAULT_TEXTBOX_VALUE;
			IsLoading = false;
		}

		/// <summary>
		/// The Load event handler
		/// </summary>
		/// <param name="sender">Contains the sender object</param>
		/// <param name="e">Contains the EventArgs referene</param>
		private void ExtTextBox_Load(object sender, EventArgs e)
		{
			txtBlock1.Tag = 0;
			txtBlock2.Tag = 1;
			txtBlock3.Tag = 2;
			txtBlock4.Tag = 3;
			txtBlock5.Tag = 4;
			txtBlock6.Tag = 5;
			txtBlock7.Tag = 6;
			txtBlock8.Tag = 7;

			for (int i = 50; i < (50 + 8); i++)
			{
				numericList.Add(new IntPtr(i));
			}

			var numPadKeys = new List<int>();

			for (int i = (96); i < (96 + 10); i++)
			{
				numPadKeys.Add(i);
			}

			for (int i = 32; i < 127; i++)
			{
				if (!numericList.Contains(new IntPtr(i)) && !numPadKeys.Contains(i)
				&& i != 48 && i != 49 && i != 37 && i != 39 && i != 46)
				{
					alphaList.Add(new IntPtr(i));
				}
			}// for
		}

		/// <summary>
		/// The Resize event handler
		/// </summary>
		private void ExtTextBox_Resize(object sender, EventArgs e)
		{
			// Assigning Size inside RedrawControlSize raises Resize again. The second pass finds
			// the size within bounds and makes no further change.
			RedrawControlSize();
		}

		/// <summary>
		/// The KeyPress event handler
		/// </summary>
		private void Block_KeyPress(object sender, KeyPressEventArgs e)
		{
			// Only '0' and '1' get past here. Digit characters above code 49 ('1') and any
			// non-digit other than backspace are marked handled and dropped.
			if (Char.IsDigit(e.KeyChar))
			{
				if (Convert.ToInt32(e.KeyChar) > 49)
				{
					e.Handled = true;
					return;
				}// if
			}
			else
			{
				if (e.KeyChar != '\b')
				{
					e.Handled = true;
					return;
				}
			}// else

			txtBlock = (TextBox) sender;
			int currIndex = txtBlock.SelectionStart;

			int digitVal;
			char keyChar = e.KeyChar;

			// Backspace gets past the first filter but fails to parse here, so it is dropped. It
			// is normally handled earlier, by ProcessCmdKey.
			if (!int.TryParse(keyChar.ToString(), out digitVal))
			{
				e.Handled = true;
				return;
			}

			var sb = new StringBuilder();

			// With the caret at the end of a block, the digit goes to position 0 of the next
			// block. In the last block the method returns without handling the key, and the
			// MaxLength of 4 keeps it out of the full block.
			if (currIndex == 4)
			{
				// next block
				if (TxtIndex < (BlockLength - 1))
				{
					TxtIndex++;
				}
				else
				{
					return;
				}
				currIndex = 0;
			}

			// Typing overwrites rather than inserts: the current text is copied over a '0000'
			// template and one position is replaced. For example, text "01" with the caret at 2
			// and key '1' becomes "0110".
			var valArray = new [] {'0', '0', '0', '0',};
			char[] currentValArray = SortedTextList[TxtIndex].Text.ToCharArray();

			if (currentValArray.Length <= 4)
			{
				Array.Copy(currentValArray, valArray, currentValArray.Length);
			}

			valArray[currIndex] = e.KeyChar;

			foreach (char C in valArray)
			{
				sb.Append(C.ToString());
			}

			// e.Handled stays false, but the block now holds four characters, so MaxLength 4 stops
			// the TextBox from inserting the key again. Focusing a different block fires
			// Block_Enter, which re-reads TxtIndex from its Tag.
			SortedTextList[TxtIndex].Text = sb.ToString();
			SortedTextList[TxtIndex].SelectionStart = (currIndex + 1);
			SortedTextList[TxtIndex].Focus();
		}

		/// <summary>
		/// The Leave event handler
		/// </summary>
		private void Block_Leave(object sender, EventArgs e)
		{
			txtBlock = (TextBox) sender;

			// makes sure that there is a value always in the current text box .ie make sure its not empty
			if (txtBlock.Text.Length == 0)
			{
				txtBlock.Text = @"0";
			}
		}

		/// <summary>
		/// The Enter event handler
		/// </summary>
		private void Block_Enter(object sender, EventArgs e)
		{
			// Keeps TxtIndex on the focused block, whether focus arrived by mouse, by Tab, or by a
			// Focus call from the key handlers.
			txtBlock = (TextBox) sender;
			TxtIndex = int.Parse(txtBlock.Tag.ToString());
		}

		/// <summary>
		/// Process cmd key pressed.
		/// </summary>
		/// <param name="msg">message.</param>
		/// <param name="keyData">key data.</param>
		/// <returns></returns>
		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			// WParam holds the key code. Keys in alphaList or numericList are swallowed here,
			// before KeyPress, so only the codes left out of both lists ever reach the blocks.
			// Function keys and Ctrl or Alt combinations are left to the form, so its shortcuts,
			// help and close keys still work.
			Keys keyCode = keyData & Keys.KeyCode;
			bool formKey = (keyData & (Keys.Control | Keys.Alt)) != Keys.None || (keyCode >= Keys.F1 && keyCode <= Keys.F24);
			if (alphaList.Contains(msg.WParam) && !formKey)
			{
				return true;
			}

			if (numericList.Contains(msg.WParam) && !formKey)
			{
				return true;
			}

			// Left and right return false after any block change, so the key continues through
			// normal processing. The block jump happens only at position 0 of a block that has a
			// predecessor, or at position 4 of a block that has a successor.
			if (msg.WParam == Constants.LEFT_KEY)
			{
				if ((SortedTextList[TxtIndex].SelectionStart == 0) & (TxtIndex > 0))
				{
					// move to the prev textbox
					SortedTextList[TxtIndex - 1].SelectionStart = 4;
					SortedTextList[TxtIndex - 1].Focus();
				}
				return false;
			}
			else if (msg.WParam == Constants.RIGHT_KEY)
			{
				if ((SortedTextList[TxtIndex].SelectionStart == 4) & (TxtIndex < (BlockLength - 1)))
				{
					// move to the next textbox
					SortedTextList[TxtIndex + 1].SelectionStart = 0;
					SortedTextList[TxtIndex + 1].Focus();
				}
				return false;
			}
			else if (msg.WParam == Constants.DEL_KEY)
			{
				// Disable the delete key
				return true;
			}
			else if (msg.WParam == Constants.BACK_KEY)
			{
				// Backspace never removes a character: it writes '0' before the caret and moves
				// the caret left, so the block keeps its length. For example, "1011" with the
				// caret at 3 becomes "1001" with the caret at 2. At position 0 it first steps to
				// the end of the previous block; at the start of the first block the key is
				// swallowed.
				if ((TxtIndex >= 0) & (TxtIndex < BlockLength))
				{
					if (SortedTextList[TxtIndex].SelectionStart == 0)
					{
						if (TxtIndex == 0)
						{
							return true;
						}
						TxtIndex--;
						SortedTextList[TxtIndex].SelectionStart = 4;
					}

					int cursor = SortedTextList[TxtIndex].SelectionStart;
					char[] cbText = SortedTextList[TxtIndex].Text.ToCharArray();
					// If the digit is already 0, only the caret moves.
					if (cbText[cursor - 1] != '0')
					{
						cbText[cursor - 1] = '0';
						var bs = new StringBuilder();
						foreach (char cBit in cbText)
						{
							bs.Append(cBit.ToString());
						}
						SortedTextList[TxtIndex].Text = bs.ToString();
						SortedTextList[TxtIndex].SelectionStart = (cursor - 1);
						SortedTextList[TxtIndex].Focus();
						return true;
					}
					else
					{
						SortedTextList[TxtIndex].SelectionStart = (cursor - 1);
						SortedTextList[TxtIndex].Focus();
						return true;
					}
				}
			}
			// Other keys, including backspace when TxtIndex is out of range, get the default
			// handling.
			return base.ProcessCmdKey(ref msg, keyData);
		}

		/// <summary>
		/// The TextChanged event handler
		/// </summary>
		private void Block_TextChanged(object sender, EventArgs e)
		{
			// TextValueChanged is the main event handler to get the encoded  textbox value.
			if (TextValueChanged != null & (! isLoading))
			{
				// The sender is the individual block, not this control. A Text assignment writes
				// block by block, so it can raise this event once for each block whose text
				// changes.
				TextValueChanged(sender, e);
			}
		}

		/// <summary>
		/// Method to Redraw the control size
		/// </summary>
		private void RedrawControlSize()
		{
			// Any height outside TEXTBOX_HEIGHT to 255 resets the whole size, width included, to
			// WIDTH_NUMERIC by TEXTBOX_HEIGHT. The width checks below then correct the width for
			// the current type.
			if ((Size.Height > 255) | (Size.Height < Constants.TEXTBOX_HEIGHT))
			{
				Size = new Size(Constants.WIDTH_NUMERIC, Constants.TEXTBOX_HEIGHT);
			}

			int blockCount = Constants.TEXTBLOCK_WIDTH_16;

			if (TextBoxType == TextBoxType.Byte16)
			{
				// Byte16 accepts widths from WIDTH_16 up to but not including WIDTH_32; Byte32 has
				// only a lower bound.
				if (Size.Width < Constants.WIDTH_16 | Size.Width >= Constants.WIDTH_32)
				{
					Size = new Size(Constants.WIDTH_16, Constants.TEXTBOX_HEIGHT);
				}
				blockCount = Constants.TEXTBLOCK_WIDTH_16;
			}
			else if (TextBoxType == TextBoxType.Byte32)
			{
				if (Size.Width < Constants.WIDTH_32)
				{
					Size = new Size(Constants.WIDTH_32, Constants.TEXTBOX_HEIGHT);
				}
				blockCount = Constants.TEXTBLOCK_WIDTH_32;
			}

			// Every block, hidden or not, gets Size.Width / blockCount. Integer division leaves
			// any remainder as empty space after the left-docked blocks.
			txtBlock1.Size = new Size((Size.Width / blockCount), txtBlock1.Size.Height);
			txtBlock2.Size = new Size((Size.Width / blockCount), txtBlock2.Size.Height);
			txtBlock3.Size = new Size((Size.Width / blockCount), txtBlock3.Size.Height);
			txtBlock4.Size = new Size((Size.Width / blockCount), txtBlock4.Size.Height);
			txtBlock5.Size = new Size((Size.Width / blockCount), txtBlock5.Size.Height);
			txtBlock6.Size = new Size((Size.Width / blockCount), txtBlock6.Size.Height);
			txtBlock7.Size = new Size((Size.Width / blockCount), txtBlock7.Size.Height);
			txtBlock8.Size = new Size((Size.Width / blockCount), txtBlock8.Size.Height);
		}

		/// <summary>
		/// set the Text Box Type. This property is Mandatory
		/// </summary>
		[Category("SoMove")]
		[DefaultValue(TextBoxType.Byte16)]
		[Description("Indicates whether the TextBox is of type Numeric, Byte16 or Byte32")]
		public TextBoxType TextBoxType
		{
			get { return textBoxType; }
			set
			{
				if (textBoxType != value)
				{
					// The decimal value is read before LoadTextBoxType resets all blocks, and
					// writing it back afterwards re-splits it into the new block count. A Byte32
					// value that does not fit in 16 bits keeps only its low 16 bits.
					string currentVal = Text;
					textBoxType = value;
					LoadTextBoxType();
					Text = currentVal;
				}
			}
		}

		/// <summary>
		/// Returns the Current TextBox value
		/// </summary>
		public override string Text 
		{
			get
			{
				// Blocks are joined in order and read as base 2, with four digits assumed per
				// block. A shorter block, such as the single "0" written by Block_Leave, shifts
				// every block before it down in place value. For Byte16, "0000000000000101" gives
				// "5". For Byte32, a leading 1 gives a negative number, because the 32 digits are
				// read as a two's-complement int.
				string lcBinaryVal = "";
				var sb = new StringBuilder();

				if (TextBoxType == TextBoxType.Byte16)
				{
					sb.Append(txtBlock1.Text);
					sb.Append(txtBlock2.Text);
					sb.Append(txtBlock3.Text);
					sb.Append(txtBlock4.Text);
					lcBinaryVal = sb.ToString();
				}
				else if (TextBoxType == TextBoxType.Byte32)
				{
					sb.Append(txtBlock1.Text);
					sb.Append(txtBlock2.Text);
					sb.Append(txtBlock3.Text);
					sb.Append(txtBlock4.Text);
					sb.Append(txtBlock5.Text);
					sb.Append(txtBlock6.Text);
					sb.Append(txtBlock7.Text);
					sb.Append(txtBlock8.Text);
					lcBinaryVal = sb.ToString();
				}

				if (String.IsNullOrEmpty(lcBinaryVal))
				{
					return "0";
				}

				return Convert.ToInt32(lcBinaryVal, 2).ToString();
			}
			set
			{
				string lcString = value;

				// Empty or non-integer input leaves every block unchanged, without error.
				if (String.IsNullOrEmpty(lcString))
				{
					return;
				}

				int val;
				if (!int.TryParse(lcString, out val))
				{
					// do nothing
					return;
				}

				// BitConverter gives the four bytes of val in the machine's byte order. On a
				// little-endian machine, bitArray[i] is bit i of val, and bitArray.Length is 32.
				var bitArray = new BitArray(BitConverter.GetBytes(val));

				var blockText = new StringBuilder();

				switch (TextBoxType)
				{
					case TextBoxType.Byte16:
						lcString = string.Empty;

						// Starting at index 15 reads the low 16 bits from most to least
						// significant. Higher bits and the sign are dropped, so 65541 and 5 both
						// show "0000000000000101".
						for (int i = (bitArray.Length - 1 - 16); i >= 0; i--)
						{
							if (bitArray[i])
							{
								lcString = lcString + "1";
							}
							else
							{
								lcString = lcString + "0";
							}
						} // for
						char[] bits16 = lcString.ToCharArray();

						for (int i = 0; i < bits16.Length; i++)
						{

							blockText.Append(bits16[i]);

							// Indexes 3, 7, 11 and 15 each flush the four collected digits into
							// blocks 1 to 4 in turn.
							switch (i)
							{
								case 3:
									txtBlock1.Text = blockText.ToString();
									blockText = new StringBuilder();
									break;
								case 7:
									txtBlock2.Text = blockText.ToString();
									blockText = new StringBuilder();
									break;
								case 11:
									txtBlock3.Text = blockText.ToString();
									blockText = new StringBuilder();
									break;
								case 15:
									txtBlock4.Text = blockText.ToString();
									blockText = new StringBuilder();
									break;
							}
						} // for
						break;
					case TextBoxType.Byte32:
						lcString = string.Empty;

						// All 32 bits are read, sign bit first, so -1 fills every block with
						// "1111".
						for (int i = (bitArray.Length - 1); i >= 0; i--)
						{
							if (bitArray[i])
							{
								lcString = lcString + "1";
							}
							else
							{
								lcString = lcString + "0";
							}
						} // for
						char[] bits32 = lcString.ToCharArray();

						for (int i = 0; i < bits32.Length; i++)
						{
							blockText.Append(bits32[i]);

							switch (i)
							{
								case 3:
									txtBlock1.Text = blockText.ToString();
									blockText = new StringBuilder();
									break;
								case 7:
									txtBlock2.Text = blockText.ToString();
									blockText = new StringBuilder();
									break;
								case 11:
									txtBlock3.Text = blockText.ToString();
									blockText = new StringBuilder();
									break;
								case 15:
									txtBlock4.Text = blockText.ToString();
									blockText = new StringBuilder();
									break;
								case 19:
									txtBlock5.Text = blockText.ToString();
									blockText = new StringBuilder();
									break;
								case 23:
									txtBlock6.Text = blockText.ToString();
									blockText = new StringBuilder();
									break;
								case 27:
									txtBlock7.Text = blockText.ToString();
									blockText = new StringBuilder();
									break;
								case 31:
									txtBlock8.Text = blockText.ToString();
									blockText = new StringBuilder();
									break;
							}
						} // for

						break;
				}// switch
			}
		}

		/// <summary>
		/// To set the Textbox control to Loading mode.
		/// </summary>
		public bool IsLoading
		{
			get { return isLoading; }
			set { isLoading = value; }
		}  

		/// <summary>
		/// Release allocated resources.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Disposes the designer container only when called from Dispose, not from a finalizer.
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
        {
            this.txtBlock4 = new System.Windows.Forms.TextBox();
            this.txtBlock3 = new System.Windows.Forms.TextBox();
            this.txtBlock2 = new System.Windows.Forms.TextBox();
            this.txtBlock1 = new System.Windows.Forms.TextBox();
            this.txtBlock5 = new System.Windows.Forms.TextBox();
            this.txtBlock6 = new System.Windows.Forms.TextBox();
            this.txtBlock7 = new System.Windows.Forms.TextBox();
            this.txtBlock8 = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // txtBlock4
            // 
            this.txtBlock4.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtBlock4.Dock = System.Windows.Forms.DockStyle.Left;
            this.txtBlock4.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.txtBlock4.Location = new System.Drawing.Point(90, 0);
            this.txtBlock4.MaxLength = 4;
            this.txtBlock4.Name = "txtBlock4";
            this.txtBlock4.ShortcutsEnabled = false;
            this.txtBlock4.Size = new System.Drawing.Size(30, 15);
            this.txtBlock4.TabIndex = 3;
            this.txtBlock4.Text = "0000";
            this.txtBlock4.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.txtBlock4.WordWrap = false;
            this.txtBlock4.TextChanged += new System.EventHandler(this.Block_TextChanged);
            this.txtBlock4.Leave += new System.EventHandler(this.Block_Leave);
            this.txtBlock4.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Block_KeyPress);
            this.txtBlock4.Enter += new System.EventHandler(this.Block_Enter);
            // 
            // txtBlock3
            // 
            this.txtBlock3.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtBlock3.Dock = System.Windows.Forms.DockStyle.Left;
            this.txtBlock3.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.txtBlock3.Location = new System.Drawing.Point(60, 0);
            this.txtBlock3.MaxLength = 4;
            this.txtBlock3.Name = "txtBlock3";
            this.txtBlock3.ShortcutsEnabled = false;
            this.txtBlock3.Size = new System.Drawing.Size(30, 15);
            this.txtBlock3.TabIndex = 2;
            this.txtBlock3.Text = "0000";
            this.txtBlock3.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.txtBlock3.WordWrap = false;
            this.txtBlock3.TextChanged += new System.EventHandler(this.Block_TextChanged);
            this.txtBlock3.Leave += new System.EventHandler(this.Block_Leave);
            this.txtBlock3.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Block_KeyPress);
            this.txtBlock3.Enter += new System.EventHandler(this.Block_Enter);
            // 
            // txtBlock2
            // 
            this.txtBlock2.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtBlock2.Dock = System.Windows.Forms.DockStyle.Left;
            this.txtBlock2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.txtBlock2.Location = new System.Drawing.Point(30, 0);
            this.txtBlock2.MaxLength = 4;
            this.txtBlock2.Name = "txtBlock2";
            this.txtBlock2.ShortcutsEnabled = false;
            this.txtBlock2.Size = new System.Drawing.Size(30, 15);
            this.txtBlock2.TabIndex = 1;
            this.txtBlock2.Text = "0000";
            this.txtBlock2.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.txtBlock2.WordWrap = false;
            this.txtBlock2.TextChanged += new System.EventHandler(this.Block_TextChanged);
            this.txtBlock2.Leave += new System.EventHandler(this.Block_Leave);
            this.txtBlock2.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Block_KeyPress);
            this.txtBlock2.Enter += new System.EventHandler(this.Block_Enter);
            // 
            // txtBlock1
            // 
            this.txtBlock1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtBlock1.Dock = System.Windows.Forms.DockStyle.Left;
            this.txtBlock1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.txtBlock1.Location = new System.Drawing.Point(0, 0);
            this.txtBlock1.MaxLength = 4;
            this.txtBlock1.Name = "txtBlock1";
            this.txtBlock1.ShortcutsEnabled = false;
            this.txtBlock1.Size = new System.Drawing.Size(30, 15);
            this.txtBlock1.TabIndex = 0;
            this.txtBlock1.Text = "0000";
            this.txtBlock1.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.txtBlock1.WordWrap = false;
            this.txtBlock1.TextChanged += new System.EventHandler(this.Block_TextChanged);
            this.txtBlock1.Leave += new System.EventHandler(this.Block_Leave);
            this.txtBlock1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Block_KeyPress);
            this.txtBlock1.Enter += new System.EventHandler(this.Block_Enter);
            // 
            // txtBlock5
            // 
            this.txtBlock5.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtBlock5.Dock = System.Windows.Forms.DockStyle.Left;
            this.txtBlock5.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.txtBlock5.Location = new System.Drawing.Point(120, 0);
            this.txtBlock5.MaxLength = 4;
            this.txtBlock5.Name = "txtBlock5";
            this.txtBlock5.ShortcutsEnabled = false;
            this.txtBlock5.Size = new System.Drawing.Size(30, 15);
            this.txtBlock5.TabIndex = 4;
            this.txtBlock5.Text = "0000";
            this.txtBlock5.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.txtBlock5.WordWrap = false;
            this.txtBlock5.TextChanged += new System.EventHandler(this.Block_TextChanged);
            this.txtBlock5.Leave += new System.EventHandler(this.Block_Leave);
            this.txtBlock5.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Block_KeyPress);
            this.txtBlock5.Enter += new System.EventHandler(this.Block_Enter);
            // 
            // txtBlock6
            // 
            this.txtBlock6.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtBlock6.Dock = System.Windows.Forms.DockStyle.Left;
            this.txtBlock6.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.txtBlock6.Location = new System.Drawing.Point(150, 0);
            this.txtBlock6.MaxLength = 4;
            this.txtBlock6.Name = "txtBlock6";
            this.txtBlock6.ShortcutsEnabled = false;
            this.txtBlock6.Size = new System.Drawing.Size(30, 15);
            this.txtBlock6.TabIndex = 5;
            this.txtBlock6.Text = "0000";
            this.txtBlock6.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.txtBlock6.WordWrap = false;
            this.txtBlock6.TextChanged += new System.EventHandler(this.Block_TextChanged);
            this.txtBlock6.Leave += new System.EventHandler(this.Block_Leave);
            this.txtBlock6.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Block_KeyPress);
            this.txtBlock6.Enter += new System.EventHandler(this.Block_Enter);
            // 
            // txtBlock7
            // 
            this.txtBlock7.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtBlock7.Dock = System.Windows.Forms.DockStyle.Left;
            this.txtBlock7.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.txtBlock7.Location = new System.Drawing.Point(180, 0);
            this.txtBlock7.MaxLength = 4;
            this.txtBlock7.Name = "txtBlock7";
            this.txtBlock7.ShortcutsEnabled = false;
            this.txtBlock7.Size = new System.Drawing.Size(30, 15);
            this.txtBlock7.TabIndex = 6;
            this.txtBlock7.Text = "0000";
            this.txtBlock7.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.txtBlock7.WordWrap = false;
            this.txtBlock7.TextChanged += new System.EventHandler(this.Block_TextChanged);
            this.txtBlock7.Leave += new System.EventHandler(this.Block_Leave);
            this.txtBlock7.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Block_KeyPress);
            this.txtBlock7.Enter += new System.EventHandler(this.Block_Enter);
            // 
            // txtBlock8
            // 
            this.txtBlock8.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtBlock8.Dock = System.Windows.Forms.DockStyle.Left;
            this.txtBlock8.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.txtBlock8.Location = new System.Drawing.Point(210, 0);
            this.txtBlock8.MaxLength = 4;
            this.txtBlock8.Name = "txtBlock8";
            this.txtBlock8.ShortcutsEnabled = false;
            this.txtBlock8.Size = new System.Drawing.Size(30, 15);
            this.txtBlock8.TabIndex = 7;
            this.txtBlock8.Text = "0000";
            this.txtBlock8.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.txtBlock8.WordWrap = false;
            this.txtBlock8.TextChanged += new System.EventHandler(this.Block_TextChanged);
            this.txtBlock8.Leave += new System.EventHandler(this.Block_Leave);
            this.txtBlock8.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Block_KeyPress);
            this.txtBlock8.Enter += new System.EventHandler(this.Block_Enter);
            // 
            // ExtTextBox
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.Controls.Add(this.txtBlock8);
            this.Controls.Add(this.txtBlock7);
            this.Controls.Add(this.txtBlock6);
            this.Controls.Add(this.txtBlock5);
            this.Controls.Add(this.txtBlock4);
            this.Controls.Add(this.txtBlock3);
            this.Controls.Add(this.txtBlock2);
            this.Controls.Add(this.txtBlock1);
            this.DoubleBuffered = true;
            this.Name = "ExtTextBox";
            this.Padding = new System.Windows.Forms.Padding(0, 0, 20, 0);
            this.Size = new System.Drawing.Size(239, 15);
            this.Resize += new System.EventHandler(this.ExtTextBox_Resize);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
		#endregion
    }
}
