using System.Data;

namespace Torvoza.Core
{
    /// <summary>
    /// 业务处理结果：Code 为 0 成功，否则 Message 为错误信息
    /// </summary>
    public class Result
    {
        public int Code { get; set; }
        public string Message { get; set; }
    }

    public class DataSetResult : Result
    {
        public DataSet Result { get; set; }
    }
}
