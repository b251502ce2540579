using System;
using System.Windows.Forms;

using telvato.marshal;
using ManagedEnums = telvato.ManagedEnums;

namespace BaseUnit
{
	/// <summary>
	/// Base of the panels that edit a GTL's feedback driver. Initialize keeps the GTL's driver and
	/// graphic type; the host then gives the unit's driver (UpdateDriverInfo) and the feedback
	/// driver to show (CurrentFeedbackDriver). ApplyChanges writes the panel back to a GTL.
	/// </summary>
	public abstract class DriverBase : UserControl
	{
		protected GUIFeedbackDriver m_feedbackDriver;
		protected ManagedEnums.GraphicType m_eGTLGraphicType;

		/// <summary>
		/// Raised on every change the user makes in the panel.
		/// </summary>
		public event EventHandler FeedbackDriverChangedEvent;

		public virtual void Initialize(GUIGTL GTL)
		{
			m_feedbackDriver = null;
			if (GTL != null)
			{
				m_feedbackDriver = GTL.FeedbackDriver;
				m_eGTLGraphicType = GTL.GraphicType;
			}
		}

		public abstract void UpdateDriverInfo(GUIDriver driver);

		protected abstract void DisplayDriver(GUIFeedbackDriver feedbackDriver);

		public abstract void ApplyChanges(GUIGTL GTL);

		/// <summary>
		/// Setting it shows the driver in the panel.
		/// </summary>
		public GUIFeedbackDriver CurrentFeedbackDriver
		{
			get { return m_feedbackDriver; }
			set
			{
				m_feedbackDriver = value;
				DisplayDriver(m_feedbackDriver);
			}
		}

		protected void RaiseFeedbackDriverChangedEvent()
		{
			if (FeedbackDriverChangedEvent != null)
			{
				FeedbackDriverChangedEvent(this, EventArgs.Empty);
			}
		}

		/// <summary>
		/// A translation type as its list text.
		/// </summary>
		public class CTranslationType
		{
			private ManagedEnums.DriverTranslationType m_eType;

			public CTranslationType(ManagedEnums.DriverTranslationType eType)
			{
				m_eType = eType;
			}

			public ManagedEnums.DriverTranslationType TranslationType
			{
				get { return m_eType; }
			}

			public override string ToString()
			{
				string text = m_eType.ToString();
				switch (m_eType)
				{
					case ManagedEnums.DriverTranslationType.ASCII_IO:
						text = "Ascii - Input/Output";
						break;
					case ManagedEnums.DriverTranslationType.ASCII_SUPRESS_OUTPUT:
						text = "Ascii - Suppress Output";
						break;
					case ManagedEnums.DriverTranslationType.BINARY:
						text = "Binary";
						break;
					case ManagedEnums.DriverTranslationType.BINARY_SUPRESS_OUTPUT:
						text = "Binary - Suppress Output";
						break;
				}
				return text;
			}
		}

		/// <summary>
		/// A bar style as its list text.
		/// </summary>
		public class CBarType
		{
			private ManagedEnums.GfxBarType m_eType;

			public CBarType(ManagedEnums.GfxBarType eType)
			{
				m_eType = eType;
			}

			public ManagedEnums.GfxBarType BarType
			{
				get { return m_eType; }
			}

			public override string ToString()
			{
				return (m_eType == ManagedEnums.GfxBarType.BarType_SolidBar) ? "Solid Bar" : "None";
			}
		}
	}
}
