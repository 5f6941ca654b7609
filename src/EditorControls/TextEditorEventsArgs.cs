using System;
using System.Web;
using System.Web.UI;
using System.Windows.Forms;
using Infragistics;
using System.Drawing.Design;



namespace Infragistics.Web.UI.EditorControls
{
	#region TextEditorValueChangedEventArgs

	/// <summary>
	/// Represents the event arguments for the ValueChanged event of a WebTextEditor control.
	/// </summary>
	public class TextEditorValueChangedEventArgs : EventArgs
	{
		/// <summary>
		/// Both values are typed as object and passed through as given, with no conversion or copy
		/// made here.
		/// </summary>
		private object _newValue;
		private object _oldValue;

		/// <summary>
		/// Internal, so only this assembly raises the event. Either value may be null.
		/// </summary>
		internal TextEditorValueChangedEventArgs(object newValue, object oldValue)
		{
			this._newValue = newValue;
			this._oldValue = oldValue;
		}

		/// <summary>
		/// Returns the value object before the value of the editor changed.
		/// </summary>
		/// <remarks>
		/// <para class="body">
		/// The original OldValue of the editor will be reported when the value of the editor changes.
		/// </para>
		/// </remarks>
		/// <returns>stored in the ValueChanged event.</returns>
		public object OldValue
		{
			get { return this._oldValue; }
		}

		/// <summary>
		/// Returns the value object after the value of the editor changed.
		/// </summary>
		/// <remarks>
		/// <para class="body">
		/// The original NewValue of the editor will be reported when the value of the editor changes.
		/// </para>
		/// </remarks>
		/// <returns>stored in the ValueChanged event.</returns>
		public object NewValue
		{
			get { return this._newValue; }
		}
	}
    #endregion // TextEditorValueChangedEventArgs

    #region InvalidDateEventArgs

	/// <summary>
	/// Provides data for the <see cref="WebDateTimeEditor.InvalidDateEntered"/> event.
	/// </summary>
	public class InvalidDateEventArgs : EventArgs
	{
		/// <summary>
		/// Holds the entered date parts in a fixed order: year, month, day, hours, minutes,
		/// seconds, milliseconds. The getters below assume at least seven entries and will throw if
		/// the array is shorter or null.
		/// </summary>
		private int[] fields;
		private InvalidValueType type;
		/// <summary>
		/// This initializer is always overwritten by the constructor.
		/// </summary>
		private DateTime value = DateTime.MinValue;

		/// <summary>
		/// The array is stored as passed and not copied, so later changes to it show through the
		/// getters.
		/// </summary>
		internal InvalidDateEventArgs(int[] fields, InvalidValueType type, DateTime value)
		{
			this.fields = fields;
			this.type = type;
			this.value = value;
		}

		/// <summary>
		/// Gets the specified year.
		/// </summary>
		public int Year { get { return fields[0]; } }

		/// <summary>
		/// Gets the specified month.
		/// </summary>
		public int Month { get { return fields[1]; } }

		/// <summary>
		/// Gets the specified day.
		/// </summary>
		public int Day { get { return fields[2]; } }

		/// <summary>
		/// Gets the specified hours.
		/// </summary>
		public int Hours { get { return fields[3]; } }

		/// <summary>
		/// Gets the specified minutes.
		/// </summary>
		public int Minutes { get { return fields[4]; } }

		/// <summary>
		/// Gets the specified seconds.
		/// </summary>
		public int Seconds { get { return fields[5]; } }

		/// <summary>
		/// Gets the specified milliseconds.
		/// </summary>
		public int Milliseconds { get { return fields[6]; } }

		/// <summary>
		/// Gets the suggested <see cref="DateTime"/> value
		/// </summary>
		public DateTime SuggestedValue { get { return value; } }

		/// <summary>
		/// Gets the <see cref="InvalidValueType"/> that caused this event to happen.
		/// </summary>
		public InvalidValueType Type { get { return type; } }
	}
    #endregion InvalidDateEventArgs

    #region InvalidNumberEventArgs

	/// <summary>
	/// Provides data for the <see cref="WebNumericEditorBase.InvalidNumberEntered"/> event.
	/// </summary>
	public class InvalidNumberEventArgs : EventArgs
	{
		/// <summary>
		/// Holds the raw entered text, the cause of the failure, and a suggested number.
		/// </summary>
		private InvalidValueType type;
		private string text;
		/// <summary>
		/// This initializer is always overwritten by the constructor. The caller may still pass NaN
		/// when no number can be suggested.
		/// </summary>
		private double value = double.NaN;

		internal InvalidNumberEventArgs(string text, InvalidValueType type, double value)
		{
			this.text = text;
			this.type = type;
			this.value = value;
		}

		/// <summary>
		/// Gets the specified text.
		/// </summary>
		public string Text { get { return text; } }

		/// <summary>
		/// Gets the suggested numeric value.
		/// </summary>
		public double SuggestedValue { get { return value; } }

		/// <summary>
		/// Gets the <see cref="InvalidValueType"/> that caused this event to happen.
		/// </summary>
		public InvalidValueType Type { get { return type; } }
	}
    #endregion InvalidNumberEventArgs
	
}
