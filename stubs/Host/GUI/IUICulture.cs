// Stand-in for the host framework (GUI library): the UI-culture contract of panels and controls.
using System.Globalization;

namespace GUILibraryInterfaces.Architecture
{
    /// <summary>
    /// Re-localisation and layout suspension of a panel or control.
    /// </summary>
    public interface IUICulture
    {
        void ChangeUICulture(CultureInfo newCulture);

        void SuspendUI();

        void ResumeUI();
    }
}
