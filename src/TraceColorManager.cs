/*
 * Keeps a pool of trace colours keyed by ARGB value, with each colour flagged as used or free. A
 * caller gets a free colour from GetUnUsedColor and must then call SetColorAsUsed itself, because
 * the lookup does not reserve it. SetColorAsUnUsed returns a colour to the pool when it is no
 * longer needed. A colour outside the pool joins it when it is marked used.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

namespace ScopePanel
{
    public class TraceColorManager
    {
        /// <summary>
        /// Maps Color.ToArgb() to a used flag. Keying by ARGB makes Color.Red and
        /// Color.FromArgb(255, 255, 0, 0) the same entry, while a colour with a different alpha
        /// gets a separate entry.
        /// </summary>
        private Dictionary<int, Boolean> colorDictionary;
        private Color defaultColor = Color.Gray;

        public TraceColorManager()
        {
            InitColorList();
        }


        /// <summary>
        /// Fills the 40 starting colours, all free, and the capacity of 40 means the dictionary
        /// never resizes while filling. Each entry needs a distinct ARGB value, since
        /// Dictionary.Add throws ArgumentException on a repeated key.
        /// </summary>
        private void InitColorList()
        {
            colorDictionary = new Dictionary<int, bool>(40);
            colorDictionary.Add(Color.Red.ToArgb(), false);
            colorDictionary.Add(Color.Blue.ToArgb(), false);
            colorDictionary.Add(Color.Green.ToArgb(), false);
            colorDictionary.Add(Color.Maroon.ToArgb(), false);
            colorDictionary.Add(Color.Yellow.ToArgb(), false);

            colorDictionary.Add(Color.Brown.ToArgb(), false);
            colorDictionary.Add(Color.HotPink.ToArgb(), false);
            colorDictionary.Add(Color.Khaki.ToArgb(), false);
            colorDictionary.Add(Color.Orange.ToArgb(), false);
            colorDictionary.Add(Color.Sienna.ToArgb(), false);

            colorDictionary.Add(Color.DarkRed.ToArgb(), false);
            colorDictionary.Add(Color.DarkBlue.ToArgb(), false);
            colorDictionary.Add(Color.DarkGreen.ToArgb(), false);
            colorDictionary.Add(Color.Chocolate.ToArgb(), false);
            colorDictionary.Add(Color.DarkMagenta.ToArgb(), false);

            colorDictionary.Add(Color.DarkGoldenrod.ToArgb(), false);
            colorDictionary.Add(Color.DeepPink.ToArgb(), false);
            colorDictionary.Add(Color.DarkKhaki.ToArgb(), false);
            colorDictionary.Add(Color.DarkOrange.ToArgb(), false);
            colorDictionary.Add(Color.DarkSlateBlue.ToArgb(), false);

            colorDictionary.Add(Color.IndianRed.ToArgb(), false);
            colorDictionary.Add(Color.DarkTurquoise.ToArgb(), false);
            colorDictionary.Add(Color.ForestGreen.ToArgb(), false);
            colorDictionary.Add(Color.Firebrick.ToArgb(), false);
            colorDictionary.Add(Color.Gold.ToArgb(), false);

            colorDictionary.Add(Color.DarkSalmon.ToArgb(), false);
            colorDictionary.Add(Color.Fuchsia.ToArgb(), false);
            colorDictionary.Add(Color.GreenYellow.ToArgb(), false);
            colorDictionary.Add(Color.DodgerBlue.ToArgb(), false);
            colorDictionary.Add(Color.Indigo.ToArgb(), false);

            colorDictionary.Add(Color.LightCoral.ToArgb(), false);
            colorDictionary.Add(Color.LightBlue.ToArgb(), false);
            colorDictionary.Add(Color.LightGreen.ToArgb(), false);
            colorDictionary.Add(Color.DarkViolet.ToArgb(), false);
            colorDictionary.Add(-8355585, false);

            colorDictionary.Add(Color.LightPink.ToArgb(), false);
            colorDictionary.Add(Color.Olive.ToArgb(), false);
            colorDictionary.Add(Color.MediumSeaGreen.ToArgb(), false);
            colorDictionary.Add(Color.OrangeRed.ToArgb(), false);
            colorDictionary.Add(Color.SpringGreen.ToArgb(), false);
        }


        /// <summary>
        /// A colour not yet in the pool is added already flagged used, so once SetColorAsUnUsed
        /// frees it, GetUnUsedColor can hand it out like a starting colour.
        /// </summary>
        public void SetColorAsUsed(Color col)
        {
            if (colorDictionary.ContainsKey(col.ToArgb()))
            {
                colorDictionary[col.ToArgb()] = true;
            }
            else
            {
                colorDictionary.Add(col.ToArgb(), true);
            }
        }

        /// <summary>
        /// Colours not in the pool are ignored, and entries are never removed, only flagged free.
        /// </summary>
        public void SetColorAsUnUsed(Color col)
        {
            if (colorDictionary.ContainsKey(col.ToArgb()))
            {                
                colorDictionary[col.ToArgb()] = false;
            }
        }

        /// <summary>
        /// Returns the first free key in the dictionary's enumeration without marking it, so two
        /// calls with no SetColorAsUsed between them give the same colour. When every entry is
        /// used, it returns Gray without flagging it.
        /// </summary>
        public Color GetUnUsedColor()
        {
            int c = defaultColor.ToArgb();

            foreach (int col in colorDictionary.Keys)
            {
                if (colorDictionary[col] == false)
                {
                    c = col;
                    break;
                }
            }
            return Color.FromArgb(c);
        }

        /// <summary>
        /// Colours that were never added to the pool report false.
        /// </summary>
        public Boolean IsColorUsed(Color col)
        {
            Boolean res = false;
            if (colorDictionary.ContainsKey(col.ToArgb()))
            {
                res = colorDictionary[col.ToArgb()];
            }
            return res;
        }
    }
}
