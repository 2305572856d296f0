/*
 * Provides a container that paints no background of its own. Outside the designer it is created
 * with the WS_EX_TRANSPARENT extended style (0x20), so windows beneath it paint first.
 */
using System.Windows.Forms;
using System.ComponentModel;

namespace TalvaTia
{
	public class WelvifenTransparentRegion : ContainerControl
	{
		#region Designer generated code

	/// <summary> 
	/// Required designer variable.
	/// </summary>
	private System.ComponentModel.IContainer components = null;

	/// <summary> 
	/// Clean up any resources being used.
	/// </summary>
	protected override void Dispose( bool disposing )
	{
		if( disposing && components != null )
		{
			components.Dispose();
		}
		base.Dispose( disposing );
	}

	private void InitializeComponent()
	{
		this.components = new System.ComponentModel.Container();
	}
		#endregion

		public WelvifenTransparentRegion()
		{
			// Opaque skips background painting, so earlier drawing beneath the region stays in
			// place.
			this.SetStyle(ControlStyles.Opaque, true);
			AutoScaleMode = AutoScaleMode.None;
			TabStop = false;

			InitializeComponent();
		}
		protected override CreateParams CreateParams
		{
			get
			{
				CreateParams cp = base.CreateParams;

				if (DesignMode)
				{
					return cp;
				}

				cp.ExStyle |= 0x20;
				return cp;
			}
		}
	}
}
