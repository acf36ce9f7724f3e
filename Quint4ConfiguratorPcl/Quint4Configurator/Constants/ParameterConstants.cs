/*
 * Compile-time numeric limits and defaults for configurable parameters. The class is internal, so
 * only this assembly reads it, and const values are copied into callers when they are built.
 */
namespace Quint4Configurator.Constants
{
    static class ParameterConstants
    {
        // Valid values
        public const double OutputVoltageDropMin = -0.5;
        /// <summary>
        /// The 12V variants halve the general bounds: -0.25 against -0.5, and a default of -0.05
        /// against -0.1. The 0.5 maximum has no 12V variant.
        /// </summary>
        public const double OutputVoltageDropMin12V = -0.25;
        public const double OutputVoltageDropMax = 0.5;
        public const double OutputVoltageDropDefault = -0.1;
        public const double OutputVoltageDropDefault12V = -0.05;

        public const double DelayDefault = 0.1;
        public const double DelayMin = 0;
        public const double DelayMax = 12;

        public const double FuseTimeMin = 0.05;
        public const double FuseTimeMax = 12;

        public const int CurrentDefaultPercentage = 100;

        public const int CurrentOut2Min = 4;
        public const int CurrentOut2Max = 20;
    }
}
