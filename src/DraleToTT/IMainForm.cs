/*
 * Declares what a main form exposes to the time-tracking logic: minimising, item selection, text,
 * messages and refreshes, linked both ways through BL and ITimeTrackBL.mf.
 */
using System.Collections.Generic;

namespace DraleTo.TT {
	/// <summary>
	/// Lets selectItem pick a non-task state rather than a named item.
	/// </summary>
	public enum nonTask {
		off, nothing
	}
	
	public interface IMainForm {
		ITimeTrackBL BL { get; set; }
		
		void MinimiseForm();
		bool minimised { get; }
		void selectItem(nonTask task);
		void selectItem(string task);
		int selectedIndex { get; set; }
		string TextBoxText { get; set; }
		string selectedItem { get; }
		void setWorkItemList(List<string> list);
		void SetMinimisedFormTextToTaskName();
		void showMessageBox(string text, string caption);
		void update();
		void updateSoftwareCheck();
	}
}
