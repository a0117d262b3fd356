/*
 * Holds AMD_Matrix, one row of a percent-off schedule, and AMDiscount, the priced result that
 * Utils.GetAMDPrice returns.
 */
using System;

namespace Solrato
{
    public class AMD_Matrix
    {
        public int DaysToDiscount { get; set; }

        public int DiscountPercentage { get; set; }

        public string DiscountRowDate { get; set; }

        public string DiscountRowText { get; set; }

        public short Start_Day_Count { get; set; }

        public short Mark_Down_Percentage { get; set; }
    }

    public class AMDiscount
    {
        public Double OriginalPrice { get; set; }
        
        /// <summary>
        /// Percent taken off; stays 0 when no schedule row matched.
        /// </summary>
        public Int32 AppliedDiscount { get; set; }
        
        public Double NewPrice { get; set; }


    }
}
