namespace ESSInterfaces
{
    // Implemented by the Visual Studio package: the add-in asks it to create the WPF tool window.
    public interface IESSToolWindowCreator
    {
        /// <summary>
        /// The add-in calls this only while it has no tool window.
        /// </summary>
        void CreateESSWpfToolWindow();
    }
}
