// Stand-in for Gurock SmartInspect: SiAuto (the ready-made instance "Auto" and its session "Main").
namespace Gurock.SmartInspect
{
    public static class SiAuto
    {
        public static readonly SmartInspect Si = new SmartInspect("Auto");

        public static readonly Session Main = Si.AddSession("Main", true);
    }
}
