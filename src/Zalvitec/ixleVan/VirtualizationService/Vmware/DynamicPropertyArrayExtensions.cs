/*
 * Converts DynamicProperty arrays between the Vim20, Vim40 and Vim50 types, which are separate
 * classes that share a name and val member. Each of the six extension methods handles one source
 * and target pair. Each builds a new array of the same length and fills every slot with a new
 * target object holding the source element's name and val. The compiler picks the overload from
 * the source array's static type, so callers write array.ConvertTo40() and the like.
 */
using Vim20 = Zalvitec.Vmware.Vim20;
using Vim40 = Zalvitec.Vmware.Vim40;
using Vim50 = Zalvitec.Vmware.Vim50;

namespace Zalvitec.ixleVan.VirtualizationService.Vmware
{
    public static class DynamicPropertyArrayExtensions
    {
        public static Vim20.DynamicProperty[] ConvertTo20(this Vim40.DynamicProperty[] dynamicProperties)
        {
            // The result is as long as the input, so an empty array gives an empty array, and a
            // null array throws on Length.
            Vim20.DynamicProperty[] convertedProperties = new Vim20.DynamicProperty[dynamicProperties.Length];

            for (int i = 0; i < dynamicProperties.Length; i++)
            {
                // A new element is needed for each slot because a freshly allocated array holds
                // only nulls.
                convertedProperties[i] = new Vim20.DynamicProperty();
                convertedProperties[i].val = dynamicProperties[i].val;
                // Only name and val are carried over, and any other member of the target type
                // keeps its default.
                convertedProperties[i].name = dynamicProperties[i].name;
            }

            return convertedProperties;
        }

        /// <summary>
        /// These are the same steps as the Vim40 overload above, and only the source type differs.
        /// </summary>
        public static Vim20.DynamicProperty[] ConvertTo20(this Vim50.DynamicProperty[] dynamicProperties)
        {
            Vim20.DynamicProperty[] convertedProperties = new Vim20.DynamicProperty[dynamicProperties.Length];

            for (int i = 0; i < dynamicProperties.Length; i++)
            {
                convertedProperties[i] = new Vim20.DynamicProperty();
                convertedProperties[i].val = dynamicProperties[i].val;
                convertedProperties[i].name = dynamicProperties[i].name;
            }

            return convertedProperties;
        }

        /// <summary>
        /// Together with ConvertTo20 from Vim40 this gives a round trip, for example Vim20 to Vim40
        /// to Vim20, in which name and val come back unchanged.
        /// </summary>
        public static Vim40.DynamicProperty[] ConvertTo40(this Vim20.DynamicProperty[] dynamicProperties)
        {
            Vim40.DynamicProperty[] convertedProperties = new Vim40.DynamicProperty[dynamicProperties.Length];

            for (int i = 0; i < dynamicProperties.Length; i++)
            {
                convertedProperties[i] = new Vim40.DynamicProperty();
                convertedProperties[i].val = dynamicProperties[i].val;
                convertedProperties[i].name = dynamicProperties[i].name;
            }

            return convertedProperties;
        }

        public static Vim40.DynamicProperty[] ConvertTo40(this Vim50.DynamicProperty[] dynamicProperties)
        {
            Vim40.DynamicProperty[] convertedProperties = new Vim40.DynamicProperty[dynamicProperties.Length];

            for (int i = 0; i < dynamicProperties.Length; i++)
            {
                convertedProperties[i] = new Vim40.DynamicProperty();
                convertedProperties[i].val = dynamicProperties[i].val;
                convertedProperties[i].name = dynamicProperties[i].name;
            }

            return convertedProperties;
        }

        /// <summary>
        /// Vim40 to Vim50 and Vim20 to Vim50 complete the set, so every pair of the three versions
        /// converts directly with no intermediate step.
        /// </summary>
        public static Vim50.DynamicProperty[] ConvertTo50(this Vim40.DynamicProperty[] dynamicProperties)
        {
            Vim50.DynamicProperty[] convertedProperties = new Vim50.DynamicProperty[dynamicProperties.Length];

            for (int i = 0; i < dynamicProperties.Length; i++)
            {
                convertedProperties[i] = new Vim50.DynamicProperty();
                convertedProperties[i].val = dynamicProperties[i].val;
                convertedProperties[i].name = dynamicProperties[i].name;
            }

            return convertedProperties;
        }

        public static Vim50.DynamicProperty[] ConvertTo50(this Vim20.DynamicProperty[] dynamicProperties)
        {
            Vim50.DynamicProperty[] convertedProperties = new Vim50.DynamicProperty[dynamicProperties.Length];

            for (int i = 0; i < dynamicProperties.Length; i++)
            {
                convertedProperties[i] = new Vim50.DynamicProperty();
                convertedProperties[i].val = dynamicProperties[i].val;
                convertedProperties[i].name = dynamicProperties[i].name;
            }

            return convertedProperties;
        }
    }
}
