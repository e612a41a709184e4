/*
 * The instrument memory model's namespace, which Model/Device.cs imports; nothing in it is used.
 */
namespace Obbera.InstrumentObbera330.Model.Memory
{
}
