using Velneto.RetailPlatform.Config;

namespace Velneto.PM.AppObjects
{
    /// <summary>
    /// The greeting card quantities (set on the setup screen FormSetupGreetingCards): the quantity a card starts at,
    /// the step the quantity buttons add (within the range setup may choose it from), whether the customer may type
    /// any quantity and whether quantities are kept even; the same again for duplex thermal cards. Values are kept
    /// under GreetingCardsSettingsValues, the step's range under GreetingCardsSettings (MinIncrement, MaxIncrement).
    /// </summary>
    public class GreetingCardsSettings
    {
        private const string ValuesKey = @"GreetingCardsSettingsValues\";
        private const string RangesKey = @"GreetingCardsSettings\";
        private const string DuplexThermal = "DuplexThermal";

        public static int InitialQuantity
        {
            get { return Cfg.GetInt(ValuesKey, "InitialQuantity", 1); }
            set { Cfg.SetInt(ValuesKey, "InitialQuantity", value); }
        }

        public static int IncrementFactor
        {
            get { return Cfg.GetInt(ValuesKey, "IncrementFactor", 1); }
            set { Cfg.SetInt(ValuesKey, "IncrementFactor", value); }
        }

        public static int MinIncrement
        {
            get { return Cfg.GetInt(RangesKey, "MinIncrement", 1); }
        }

        public static int MaxIncrement
        {
            get { return Cfg.GetInt(RangesKey, "MaxIncrement", 10); }
        }

        public static bool CustomQuantitiesEnabled
        {
            get { return Cfg.GetBool(ValuesKey, "CustomQuantitiesEnabled", false); }
            set { Cfg.SetBool(ValuesKey, "CustomQuantitiesEnabled", value); }
        }

        public static bool ForceEvenQuantitiesEnabled
        {
            get { return Cfg.GetBool(ValuesKey, "ForceEvenQuantitiesEnabled", false); }
            set { Cfg.SetBool(ValuesKey, "ForceEvenQuantitiesEnabled", value); }
        }

        public static int InitialQuantityDuplexThermal
        {
            get { return Cfg.GetInt(ValuesKey, "InitialQuantity" + DuplexThermal, 1); }
            set { Cfg.SetInt(ValuesKey, "InitialQuantity" + DuplexThermal, value); }
        }

        public static int IncrementFactorDuplexThermal
        {
            get { return Cfg.GetInt(ValuesKey, "IncrementFactor" + DuplexThermal, 1); }
            set { Cfg.SetInt(ValuesKey, "IncrementFactor" + DuplexThermal, value); }
        }

        public static int MinIncrementDuplexThermal
        {
            get { return Cfg.GetInt(RangesKey, "MinIncrement" + DuplexThermal, 1); }
        }

        public static int MaxIncrementDuplexThermal
        {
            get { return Cfg.GetInt(RangesKey, "MaxIncrement" + DuplexThermal, 10); }
        }

        public static bool CustomQuantitiesEnabledDuplexThermal
        {
            get { return Cfg.GetBool(ValuesKey, "CustomQuantitiesEnabled" + DuplexThermal, false); }
            set { Cfg.SetBool(ValuesKey, "CustomQuantitiesEnabled" + DuplexThermal, value); }
        }
    }
}
