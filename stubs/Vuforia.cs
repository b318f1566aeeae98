// Stand-in for the Vuforia AR camera SDK (a device's, not rebuilt): bullet.cs imports the
// namespace and calls nothing from it. The AR camera is a plain object named "ARCamera" here.
namespace Vuforia
{
    public static class VuforiaStandIn { }
}
