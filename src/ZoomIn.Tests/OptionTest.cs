/*
 * Opens ツール > オプション twice, accepting and then cancelling, and checks the values the dialog shows
 * and those saved.
 */
using Xunit;

namespace ZoomIn.Tests
{
	/// <summary>
	/// ツール > オプション: the capture interval and the delay.
	/// </summary>
	public class OptionTest
	{
		/// <summary>
		/// The timer's callback reads the shown values before writing new ones, inside the modal
		/// loop, so the array is filled when PerformClick returns.
		/// </summary>
		static decimal[] Answer(Main form, decimal interval, decimal delay, bool ok)
		{
			var shown = new decimal[2];
			App.Answer(dialog =>
			{
				var option = (Option)dialog;
				shown[0] = option.edtInterval.Value;
				shown[1] = option.edtDelay.Value;
				option.edtInterval.Value = interval;
				option.edtDelay.Value = delay;
				(ok ? option.AcceptButton : option.CancelButton).PerformClick();
			});
			App.Menu(form, "mnuToolOption").PerformClick();
			return shown;
		}

		[Fact]
		public void OkKeepsAndSavesBothAndCancelChangesNothing()
		{
			using (var form = App.Open(App.Away()))
			{
				// A fresh settings file gives an interval of 100 and a delay of 5.
				Assert.Equal(new decimal[] { 100, 5 }, Answer(form, 250, 3, true));
				Assert.Equal("250", App.Saved("/Option", "Interval"));
				Assert.Equal("3", App.Saved("/Option", "Delay"));

				Assert.Equal(new decimal[] { 250, 3 }, Answer(form, 900, 9, false));
				Assert.Equal("250", App.Saved("/Option", "Interval"));
				Assert.Equal("3", App.Saved("/Option", "Delay"));
			}
		}
	}
}
