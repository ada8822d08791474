/*
 * Extension methods that convert a SharesInfo value between the Vim20, Vim40 and Vim50 generated
 * types in each direction. Each conversion builds a new object of the target type, converts
 * dynamicProperty through the matching ConvertTo extension, copies dynamicType and the shares
 * count unchanged, and maps level by member name through a switch. All three namespaces are
 * imported and each declares SharesInfo and SharesLevel, so every type is written fully qualified;
 * an unqualified name would be ambiguous and fail to compile.
 */
using Zalvitec.Vmware.Vim20;
using Zalvitec.Vmware.Vim40;
using Zalvitec.Vmware.Vim50;

namespace Zalvitec.ixleVan.VirtualizationService.Vmware
{
    public static class SharesExtension
    {
        /// <summary>
        /// Vim40 to Vim20. For example {level = high, shares = 2000} becomes a Vim20 SharesInfo
        /// with level high and shares 2000.
        /// </summary>
        public static Zalvitec.Vmware.Vim20.SharesInfo ConvertTo20(this Zalvitec.Vmware.Vim40.SharesInfo sharesInfo)
        {
            var sharesInfo20 = new Zalvitec.Vmware.Vim20.SharesInfo
                {
                    dynamicProperty = sharesInfo.dynamicProperty == null ? null : sharesInfo.dynamicProperty.ConvertTo20(),
                    dynamicType = sharesInfo.dynamicType,
                    shares = sharesInfo.shares
                };

            // Only custom, high, low and normal are mapped; any other source value leaves level at
            // the default value of the Vim20 enum type.
            switch (sharesInfo.level)
            {
                case Zalvitec.Vmware.Vim40.SharesLevel.custom: sharesInfo20.level = Zalvitec.Vmware.Vim20.SharesLevel.custom;
                    break;
                case Zalvitec.Vmware.Vim40.SharesLevel.high: sharesInfo20.level = Zalvitec.Vmware.Vim20.SharesLevel.high;
                    break;
                case Zalvitec.Vmware.Vim40.SharesLevel.low: sharesInfo20.level = Zalvitec.Vmware.Vim20.SharesLevel.low;
                    break;
                case Zalvitec.Vmware.Vim40.SharesLevel.normal: sharesInfo20.level = Zalvitec.Vmware.Vim20.SharesLevel.normal;
                    break;
            }

            return sharesInfo20;
        }
        /// <summary>
        /// Vim50 to Vim20, with the same field copy and level mapping as the Vim40 overload; which
        /// overload runs is decided at compile time by the static type of the argument.
        /// </summary>
        public static Zalvitec.Vmware.Vim20.SharesInfo ConvertTo20(this Zalvitec.Vmware.Vim50.SharesInfo sharesInfo)
        {
            var sharesInfo20 = new Zalvitec.Vmware.Vim20.SharesInfo
            {
                dynamicProperty = sharesInfo.dynamicProperty == null ? null : sharesInfo.dynamicProperty.ConvertTo20(),
                dynamicType = sharesInfo.dynamicType,
                shares = sharesInfo.shares
            };

            switch (sharesInfo.level)
            {
                case Zalvitec.Vmware.Vim50.SharesLevel.custom: sharesInfo20.level = Zalvitec.Vmware.Vim20.SharesLevel.custom;
                    break;
                case Zalvitec.Vmware.Vim50.SharesLevel.high: sharesInfo20.level = Zalvitec.Vmware.Vim20.SharesLevel.high;
                    break;
                case Zalvitec.Vmware.Vim50.SharesLevel.low: sharesInfo20.level = Zalvitec.Vmware.Vim20.SharesLevel.low;
                    break;
                case Zalvitec.Vmware.Vim50.SharesLevel.normal: sharesInfo20.level = Zalvitec.Vmware.Vim20.SharesLevel.normal;
                    break;
            }

            return sharesInfo20;
        }

        /// <summary>
        /// Vim20 to Vim40; the shares count is copied as it stands, whatever the level.
        /// </summary>
        public static Zalvitec.Vmware.Vim40.SharesInfo ConvertTo40(this Zalvitec.Vmware.Vim20.SharesInfo sharesInfo)
        {
            var sharesInfo40 = new Zalvitec.Vmware.Vim40.SharesInfo
            {
                dynamicProperty = sharesInfo.dynamicProperty == null ? null : sharesInfo.dynamicProperty.ConvertTo40(),
                dynamicType = sharesInfo.dynamicType,
                shares = sharesInfo.shares
            };

            switch (sharesInfo.level)
            {
                case Zalvitec.Vmware.Vim20.SharesLevel.custom: sharesInfo40.level = Zalvitec.Vmware.Vim40.SharesLevel.custom;
                    break;
                case Zalvitec.Vmware.Vim20.SharesLevel.high: sharesInfo40.level = Zalvitec.Vmware.Vim40.SharesLevel.high;
                    break;
                case Zalvitec.Vmware.Vim20.SharesLevel.low: sharesInfo40.level = Zalvitec.Vmware.Vim40.SharesLevel.low;
                    break;
                case Zalvitec.Vmware.Vim20.SharesLevel.normal: sharesInfo40.level = Zalvitec.Vmware.Vim40.SharesLevel.normal;
                    break;
            }

            return sharesInfo40;
        }

        /// <summary>
        /// Vim50 to Vim40, using the same four-level mapping.
        /// </summary>
        public static Zalvitec.Vmware.Vim40.SharesInfo ConvertTo40(this Zalvitec.Vmware.Vim50.SharesInfo sharesInfo)
        {
            var sharesInfo40 = new Zalvitec.Vmware.Vim40.SharesInfo
            {
                dynamicProperty = sharesInfo.dynamicProperty == null ? null : sharesInfo.dynamicProperty.ConvertTo40(),
                dynamicType = sharesInfo.dynamicType,
                shares = sharesInfo.shares
            };

            switch (sharesInfo.level)
            {
                case Zalvitec.Vmware.Vim50.SharesLevel.custom: sharesInfo40.level = Zalvitec.Vmware.Vim40.SharesLevel.custom;
                    break;
                case Zalvitec.Vmware.Vim50.SharesLevel.high: sharesInfo40.level = Zalvitec.Vmware.Vim40.SharesLevel.high;
                    break;
                case Zalvitec.Vmware.Vim50.SharesLevel.low: sharesInfo40.level = Zalvitec.Vmware.Vim40.SharesLevel.low;
                    break;
                case Zalvitec.Vmware.Vim50.SharesLevel.normal: sharesInfo40.level = Zalvitec.Vmware.Vim40.SharesLevel.normal;
                    break;
            }

            return sharesInfo40;
        }

        /// <summary>
        /// Vim20 to Vim50; the returned object is new, so setting its fields leaves the source
        /// unchanged.
        /// </summary>
        public static Zalvitec.Vmware.Vim50.SharesInfo ConvertTo50(this Zalvitec.Vmware.Vim20.SharesInfo sharesInfo)
        {
            var sharesInfo50 = new Zalvitec.Vmware.Vim50.SharesInfo
            {
                dynamicProperty = sharesInfo.dynamicProperty == null ? null : sharesInfo.dynamicProperty.ConvertTo50(),
                dynamicType = sharesInfo.dynamicType,
                shares = sharesInfo.shares
            };

            switch (sharesInfo.level)
            {
                case Zalvitec.Vmware.Vim20.SharesLevel.custom: sharesInfo50.level = Zalvitec.Vmware.Vim50.SharesLevel.custom;
                    break;
                case Zalvitec.Vmware.Vim20.SharesLevel.high: sharesInfo50.level = Zalvitec.Vmware.Vim50.SharesLevel.high;
                    break;
                case Zalvitec.Vmware.Vim20.SharesLevel.low: sharesInfo50.level = Zalvitec.Vmware.Vim50.SharesLevel.low;
                    break;
                case Zalvitec.Vmware.Vim20.SharesLevel.normal: sharesInfo50.level = Zalvitec.Vmware.Vim50.SharesLevel.normal;
                    break;
            }

            return sharesInfo50;
        }

        /// <summary>
        /// Vim40 to Vim50, with the same copy and four-level mapping as the other overloads.
        /// </summary>
        public static Zalvitec.Vmware.Vim50.SharesInfo ConvertTo50(this Zalvitec.Vmware.Vim40.SharesInfo sharesInfo)
        {
            var sharesInfo50 = new Zalvitec.Vmware.Vim50.SharesInfo
            {
                dynamicProperty = sharesInfo.dynamicProperty == null ? null : sharesInfo.dynamicProperty.ConvertTo50(),
                dynamicType = sharesInfo.dynamicType,
                shares = sharesInfo.shares
            };

            switch (sharesInfo.level)
            {
                case Zalvitec.Vmware.Vim40.SharesLevel.custom: sharesInfo50.level = Zalvitec.Vmware.Vim50.SharesLevel.custom;
                    break;
                case Zalvitec.Vmware.Vim40.SharesLevel.high: sharesInfo50.level = Zalvitec.Vmware.Vim50.SharesLevel.high;
                    break;
                case Zalvitec.Vmware.Vim40.SharesLevel.low: sharesInfo50.level = Zalvitec.Vmware.Vim50.SharesLevel.low;
                    break;
                case Zalvitec.Vmware.Vim40.SharesLevel.normal: sharesInfo50.level = Zalvitec.Vmware.Vim50.SharesLevel.normal;
                    break;
            }

            return sharesInfo50;
        }
    }
}
