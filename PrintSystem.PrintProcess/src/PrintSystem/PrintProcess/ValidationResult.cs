using System.Collections.Generic;

namespace PrintSystem.PrintProcess
{
    /// <summary>
    /// Ok with no messages until a check sets another result.
    /// </summary>
    public class ValidationResult
    {
        public ResultCode Result { get; set; } = ResultCode.Ok;
        public List<string> Messages { get; } = new List<string>();

        public static ValidationResult OkResult
        {
            get { return new ValidationResult(); }
        }
    }
}
