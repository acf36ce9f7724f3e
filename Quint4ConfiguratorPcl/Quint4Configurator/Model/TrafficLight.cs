/*
 * Status light; the tests expect Grey with no tag, Green on success, Red on refusal.
 */
namespace Quint4Configurator.Model
{
    public enum TrafficLight
    {
        Grey,
        Red,
        Green,
        Yellow
    }
}
