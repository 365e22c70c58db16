/*
 * Contract for pluggable custom code that acts on the main form directly or around file writes.
 */
using System.Windows.Forms;

namespace DraleTo.TT {
	public interface ITTCustomCode {
		string Shortcut { get; set; }
		string Name { get; set; }
		string Description { get; }
		string Arguments { get; set; }
		void Go(IMainForm mf);
		void OnBeforeWritingToFile(IMainForm mf);
		void OnAfterWritingToFile(IMainForm mf);
	}
}
