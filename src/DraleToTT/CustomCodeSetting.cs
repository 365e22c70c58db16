/*
 * Plain record of four string settings, with no logic or validation.
 */
namespace DraleTo.TT {
	public class CustomCodeSetting {
		public string	Label { get; set; }
		public string	Shortcut { get; set;}
		public string	ClassName { get; set; }
		public string	Arguments { get; set; }
	}
}
