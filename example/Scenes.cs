using System;

namespace Example
{
    public static class Scenes
    {
        // Builds every object of the scene; returns what to run after its first frame, or null.
        public static Action Build(string scene)
        {
            switch (scene)
            {
                case "barber": return BarberScene.Build();
                case "hospital": return HospitalScene.Build();
                case "shop": return ShopScene.Build();
                default: throw new ArgumentException("unknown scene " + scene);
            }
        }
    }
}
