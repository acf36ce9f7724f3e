/*
 * Four characteristic kinds, with Unknown as the default zero value.
 */
namespace Quint4ConfiguratorPcl.ViewModel
{
    public enum Characteristic
    {
        Unknown,
        UICharacteristic,
        FuseModel,
        Hicup
    }
}
