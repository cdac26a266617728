/*
 * Orientation states numbered implicitly, so the default value reads Undefined.
 */
namespace DORLALIA.Helpers.Enums;

public enum DeviceOrientation
{
    Undefined,
    Landscape,
    Portrait
}
