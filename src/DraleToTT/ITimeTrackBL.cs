/*
 * Contract for the time-tracking logic: it edits a work item list, syncs it with a list file, runs
 * cached custom code and reports elapsed time for tasks.
 */
using DraleTo.TT;
using System.Collections.Generic;
using System.Windows.Forms;

namespace DraleTo.TT {
	public interface ITimeTrackBL {
		void AddItem(string item);
		void RemoveItem(int index);
		void MoveItem(int index, int newIndex);

		IMainForm mf { get; set; }
		void StartBL();
		List<string> workItemList { get; set; }
		void LoadListFileIntoWorkItemList();
		void RefreshDisplay();
		void WriteToListFileFromWorkItemList();
		List<ITTCustomCode> customCodeCache { get; }
		void runCustom(string shortcutString);
		void writeLabelToFile(string labelName);
		string GetElapsedTime(params string[] tasks);
		/// <summary>
		/// Takes file contents already read, in the same string[] shape
		/// GetCurrentTimeTrackerFileContents returns.
		/// </summary>
		string GetElapsedTime(string[] fileContents, params string[] tasks);
		string[] GetCurrentTimeTrackerFileContents();
		void reloadCustomCode();
		void AddSubtractTime(string item, int time);
	}
}
