// Stand-in for the editor's usage analytics service, a remote service that is not part of this module:
// it sends nothing anywhere and only writes each recorded behaviour to the log.
using MovieMaker.GAService.ITF;
using MovieMaker.LogFactory;
using MovieMaker.LogFactory.ITF;

namespace MovieMaker.GAService.ITF
{
    public interface IGAService
    {
        void RecordBehavior(object behavior);
    }
}

namespace MovieMaker.GAService.Models.Material
{
    /// <summary>
    /// The user opened the crop dialog.
    /// </summary>
    public class UseCropModel
    {
    }
}

namespace MovieMaker.GAService
{
    public class GAServiceImpl : IGAService
    {
        private readonly ILog _Logger;

        public GAServiceImpl(ILog logger)
        {
            _Logger = logger;
        }

        public void RecordBehavior(object behavior)
        {
            _Logger.Log(LogType.INFO, $"Analytics behaviour: {behavior.GetType().Name}");
        }
    }
}
