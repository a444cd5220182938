// Stands in for the LB4 job-scheduling service's REST API: the error answers of the stand-in.
using System;

namespace LB4Center
{
    /// <summary>
    /// A refused call. With an error code it is answered as 400 {"ErrorCD":..,"Description":..}
    /// (the codes the callers test); without one, as 404 for an unknown instance or transport.
    /// </summary>
    public class CenterException : Exception
    {
        public string ErrorCD { get; private set; }

        public CenterException(string inErrorCD, string inDescription) : base(inDescription)
        {
            ErrorCD = inErrorCD;
        }
    }
}
