// Stand-in for FullSerializer's FullSerializer.fsResult (not rebuilt): success or failure of a step, with its message.
using System;

namespace FullSerializer
{
    /// <summary>
    /// Outcome of a deserialization.
    /// </summary>
    public struct fsResult
    {
        public static readonly fsResult Success = new fsResult();

        private string message;

        public static fsResult Fail(string warning)
        {
            return new fsResult { message = warning };
        }

        public fsResult AssertSuccessWithoutWarnings()
        {
            if (message != null)
            {
                throw new Exception(message);
            }
            return this;
        }
    }
}
