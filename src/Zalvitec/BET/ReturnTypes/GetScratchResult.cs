using System;
using System.Collections.Generic;
using Zalvitec.Common.Exceptions.Shell;
using Zalvitec.Logging;

namespace Zalvitec.BET.ReturnTypes
{
    [Serializable]
    public class ScsiAddress
    {
        public ScsiAddress(Int32 busNumber, Int32 unitNumber)
        {
            _busNumber = busNumber;
            _unitNumber = unitNumber;
        }

        public Int32 BusNumber { get { return _busNumber; } }

        public Int32 UnitNumber { get { return _unitNumber; } }

        private readonly Int32 _busNumber;
        private readonly Int32 _unitNumber;
    }

    public class GetScratchResult : ScsiResultBase
    {
        public List<ScsiAddress> ScratchMounts { get { return _scratchMounts; } }

        private readonly List<ScsiAddress> _scratchMounts = new List<ScsiAddress>();

        public GetScratchResult()
        {
        }

        public static GetScratchResult Parse(String output)
        {
            Logger.Get().WriteDebug("Zalvitec.BET::GetScratchResult-> Output: " + output);
            var result = new GetScratchResult();
            String parsedOutput = result.ParseOutput(output);

            if (String.IsNullOrEmpty(parsedOutput))
            {
                return (result);
            }

            String[] scratchMountsUnparsed = parsedOutput.Split(' ');
            foreach (String scratchMount in scratchMountsUnparsed)
            {
                String[] busUnitNumbers = scratchMount.Split(':');
                Int32 busNumber;
                Int32 unitNumber;
                bool busParseResult = Int32.TryParse(busUnitNumbers[0], out busNumber);
                bool unitParseResult = Int32.TryParse(busUnitNumbers[2], out unitNumber);

                if (!busParseResult || !unitParseResult)
                {
                    throw new GetScratchCommandException(
                        String.Format("Invalid bus and/or unit number was returned retrieving list of scratch disks. Output: {0}",
                                      output));
                }

                var scsiAddress = new ScsiAddress(busNumber, unitNumber);
                result.ScratchMounts.Add(scsiAddress);
            }

            return (result);
        }

        #region Methods

        protected override string ExpectedString()
        {
            return "EXISTING";
        }

        #endregion
    }
}
