using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using ScopeGUI.Controller;
using Properties = ScopePanel.Properties;
using ScopeGUI.Architecture.ScopeModel;

namespace ScopePanel.CommonControls
{
    public class ComboBox : System.Windows.Forms.ComboBox
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public ComboBox()
        {
            InitializeComponent();
        }

        /// <summary>
        /// This ComboBox is used for ScopeDevice parameters.
        /// The DataSource is a ScopeDevice's property and it is of type Enum (or List of enum, Rates and Durations are List).
        /// </summary>
        /// <param name="e"></param>
        protected override void OnDataSourceChanged(EventArgs e)
        {
            base.OnDataSourceChanged(e);
            int maxlength = 0;
            if (DataSource != null && DataSource is List<EnumDataObject>)
            {
                foreach (EnumDataObject item in ((List<EnumDataObject>)DataSource))
                {
                    int charwidth = TextRenderer.MeasureText(item.Label, this.Font).Width;
                    if (charwidth > maxlength)
                    {
                        maxlength = charwidth;
                    }
                }
            }
            else if (DataSource != null && DataSource is List<RateDuration>)
            {
                foreach (RateDuration item in ((List<RateDuration>)DataSource))
                {
                    int charwidth = TextRenderer.MeasureText(item.Label, this.Font).Width;
                    if (charwidth > maxlength)
                    {
                        maxlength = charwidth;
                    }
                }
            }
            ///This ComboBox is used for System Function Scope Devices List
            ///DataSource is an array of string devices/model list          
            else if ((DataSource != null) && (DataSource is object[]) && (((object[])DataSource).Length > 0) && (((object[])DataSource)[0] is string))
            {
                foreach (object item in ((object[])DataSource))
                {
                    int charwidth = TextRenderer.MeasureText((string)item, this.Font).Width;
                    if (charwidth > maxlength)
                    {
                        maxlength = charwidth;
                    }
                }
            }



            if ((DataSource != null) && (maxlength != 0))
            {
                this.DropDownWidth = maxlength;
                if (maxlength + 20 >= this.Width)
                {
                    this.Width = maxlength + 20;
                }
            }

        }

        public override string Text
        {
            get
            {
                return base.Text;
            }
            set
            {
                base.Text = value;
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if( this.components != null )
                {
                    this.components.Dispose();
                }
            }
            base.Dispose( disposing );
        }
        #region Code généré par le Concepteur de composants

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
        #endregion
    }
}
