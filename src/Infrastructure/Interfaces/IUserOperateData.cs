namespace MovieMaker.Infrastructure.Interfaces
{
    /// <summary>
    /// Records what the user did: the operation and its detail.
    /// </summary>
    public interface IUserOperateData
    {
        void GeneralOperate(string operate, string detail);
    }
}
