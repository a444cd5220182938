/*
 * Moves a step's previous-step links between a worksheet and JSON, one link per row starting at
 * row 53. Column A holds the previous step code and column D its comma-separated select return
 * codes. SetExcel writes the links row by row. GetJson scans the fixed row range, skips blank rows
 * and builds one insert record per filled row, each pointing at the step code in A4 as its next
 * step.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using lorrevia.com.Bridge.Common;
using lorrevia.com.Bridge.ExcelOperation;
using lorrevia.com.LB4.Json;
using lorrevia.com.UCS.Rest;

namespace lorrevia.com.LB4.Common
{
    public class ExcelStepRelay : ExcelSheetBase
    {
        private const string c_Cell_PreviousStepCD = "A{0}";
        private const string c_Cell_PreviousSelectReturnCD = "D{0}";
        private const int c_Cell_PreviousStep_Min = 53;
        /// <summary>
        /// Min plus 126 is 179, and GetJson stops before it, so rows 53 through 178 are read, which
        /// is 126 rows.
        /// </summary>
        private const int c_Cell_PreviousStep_Max = c_Cell_PreviousStep_Min + 126;

        public ExcelStepRelay(UCSRestClient inUCSRestClient, string inOwnerCD)
            : base(inUCSRestClient, inOwnerCD)
        {

        }

        #region Excel Set Method

        public void SetExcel(WorkSheet inWorkSheet, JsonStep inJsonStep)
        {
            Int32 cell_Number = c_Cell_PreviousStep_Min;
            foreach (JsonStep_RelayInfo previousStep in inJsonStep.PreviousSteps)
            {
                inWorkSheet[String.Format(c_Cell_PreviousStepCD, cell_Number.ToString())] = previousStep.StepCD;
                inWorkSheet[String.Format(c_Cell_PreviousSelectReturnCD, cell_Number.ToString())] = previousStep.SelectReturnCDsString;
                cell_Number++;
            }
        }

        #endregion

        #region Excel Get Method

        public JsonStepRelay_Insert[] GetJson(WorkSheet inWorkSheet)
        {
            String nextStepCD = inWorkSheet["A4"];

            List<JsonStepRelay_Insert> json_List = new List<JsonStepRelay_Insert>();

            // Each row's step code is checked before its return codes, so in a row where both are
            // malformed the error names the step code cell.
            for (int cell_Number = c_Cell_PreviousStep_Min; cell_Number < c_Cell_PreviousStep_Max; cell_Number++)
            {
                String cell_StepCD = String.Format(c_Cell_PreviousStepCD, cell_Number.ToString());
                String stepCD = doGetJsonStepCD(inWorkSheet, cell_StepCD);

                String cell_SelectReturnCD = String.Format(c_Cell_PreviousSelectReturnCD, cell_Number.ToString());
                Int32[] selectReturnCD = doGetJsonSelectReturnCD(inWorkSheet, cell_SelectReturnCD);

                if (stepCD == null)
                {
                    // Return codes with no step code are an error because they would have no step
                    // to belong to. A row with both cells empty is skipped.
                    if (selectReturnCD.Length != 0)
                    {
                        throw new ExcelErrorException("Step Code(" + cell_StepCD + ")", "Empty", inWorkSheet.SheetName);
                    }
                }
                else
                {
                    JsonStepRelay_Insert jsonStepRelay = new JsonStepRelay_Insert();
                    // For example, previous step STEP01 in A53 becomes PreviousStepKey
                    // "cd@STEP01", and A4 supplies the NextStepKey in the same cd@ form.
                    jsonStepRelay.PreviousStepKey = "cd@" + stepCD;
                    jsonStepRelay.SelectReturnCDs = selectReturnCD;
                    jsonStepRelay.NextStepKey = "cd@" + nextStepCD;
                    json_List.Add(jsonStepRelay);
                }
            }

            return json_List.ToArray();
        }

        /// <summary>
        /// Returns null for an empty cell so GetJson can tell a blank row from a filled one. Any
        /// other non-OK result becomes an ExcelErrorException naming the cell.
        /// </summary>
        private String doGetJsonStepCD(WorkSheet inWorkSheet, String inCellStepCD)
        {
            String stepCD;
            var checkResult = Code_LB4StepCD.Check(inWorkSheet[inCellStepCD], out stepCD);
            switch (checkResult)
            {
                case Code_LB4StepCD.CheckResultCode.OK:
                    return stepCD;
                case Code_LB4StepCD.CheckResultCode.Empty:
                    return null;
                default:
                    throw new ExcelErrorException("Step Code(" + inCellStepCD + ")", checkResult.ToString(), inWorkSheet.SheetName);
            }
        }

        /// <summary>
        /// Any non-OK result throws; Empty gets no special case here. GetJson relies on the Length
        /// of the returned array to see whether the cell held codes.
        /// </summary>
        private Int32[] doGetJsonSelectReturnCD(WorkSheet inWorkSheet, String inCellSelectReturnCD)
        {
            String selectReturnCDsText;
            Int32[] selectReturnCDs;
            var checkResult = Code_LB4ReturnCDs.Check(inWorkSheet[inCellSelectReturnCD], ',', out selectReturnCDsText, out selectReturnCDs);
            if (checkResult != Code_LB4ReturnCDs.CheckResultCode.OK)
            {
                throw new ExcelErrorException("Select Return CD(" + inCellSelectReturnCD + ")", checkResult.ToString(), inWorkSheet.SheetName);
            }
            return selectReturnCDs;
        }

        #endregion

    }
}
