using MovieMaker.Infrastructure.Interfaces;
using MovieMaker.LogFactory;
using MovieMaker.LogFactory.ITF;

namespace MovieMaker.Bll.Services
{
    /// <summary>
    /// Records the user's operations in the log.
    /// </summary>
    public class UserOperateDataImpl : IUserOperateData
    {
        private readonly ILog _Logger;

        public UserOperateDataImpl(ILog logger)
        {
            _Logger = logger;
        }

        /// <summary>
        /// Written at INFO level, with the two parts joined by "; ".
        /// </summary>
        public void GeneralOperate(string operate, string detail)
        {
            _Logger.Log(LogType.INFO, $"User operation: {operate}; {detail}");
        }
    }
}
