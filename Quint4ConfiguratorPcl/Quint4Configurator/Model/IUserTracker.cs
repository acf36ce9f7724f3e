/*
 * Shows a feedback form and traces exceptions, with a terminate flag.
 */
namespace Quint4Configurator.Model
{
    public interface IUserTracker
    {
        void ShowFeedbackForm();
        void TraceException(object exception, bool terminate);
    }
}
