/*
 * A contract for asking whether closing may proceed, with an explanatory message.
 */
namespace CABrowser.WinForms.Controls
{
    public interface IRunnerController
    {
        bool CheckRun(ref string message);
        bool Duang();
    }
}
