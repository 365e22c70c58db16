namespace DraleTo.TT.Examples
{
    /// <summary>
    /// Example custom action: selects the task named in its Arguments, adding it to the list
    /// first when it is not there.
    /// </summary>
    public class TaskSwitch : ITTCustomCode
    {
        public string Shortcut { get; set; }
        public string Name { get; set; }
        public string Arguments { get; set; }

        public string Description
        {
            get { return "Selects the task \"" + Arguments + "\", adding it when it is not in the list"; }
        }

        public void Go(IMainForm mf)
        {
            mf.BL.AddItem(Arguments);
        }

        public void OnBeforeWritingToFile(IMainForm mf)
        {
        }

        public void OnAfterWritingToFile(IMainForm mf)
        {
        }
    }
}
