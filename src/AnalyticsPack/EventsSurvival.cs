/*
 * Stores survival stats and exports them as a string map: money, energy, hunger, level, oxygen and
 * armour. All six fields start at -1. GetAllParams writes the two ints plainly and the four floats
 * with two decimals, under keys equal to the field names.
 */
namespace AnalyticsPack
{


    /// <summary>
    /// Параметры игроков
    /// </summary>
    public class EventsSurvival : IEngineParams
    {
        public int money;

        public float energy;

        public float hungry;

        public int level;

        public float oxygen;

        public float armor;

        public EventsSurvival()
        {
            // Explicit -1f fills the float slots; an untouched instance reports "-1" for ints and
            // "-1.00" for floats.
            SetAllParams(-1, -1f, -1f, -1, -1f, -1f);
        }

        public void SetAllParams(
            int money,
            float energy,
            float hungry,
            int level,
            float oxygen,
            float armor)
        {
            this.money = money;
            this.energy = energy;
            this.hungry = hungry;
            this.level = level;
            this.oxygen = oxygen;
            this.armor = armor;
        }

        public System.Collections.Generic.Dictionary<string, string> GetAllParams()
        {
            UpdateAllParams();

            System.Collections.Generic.Dictionary<string, string> parameters = new System.Collections.Generic.Dictionary<string, string>();
            parameters.Add("money", money.ToString());
            parameters.Add("energy", energy.ToString("0.00"));
            parameters.Add("hungry", hungry.ToString("0.00"));
            parameters.Add("level",  level.ToString() );
            parameters.Add("oxygen", oxygen.ToString("0.00"));
            parameters.Add("armor", armor.ToString("0.00"));

            return parameters;
        }

        private void UpdateAllParams()
        {
        }
    }
}
