/*
 * Holds a snapshot of one fight's hero stats, match settings and per-round action counters, and
 * turns it into a flat string-to-string map. A new instance starts with every field at -1.
 * SetAllParams overwrites all 23 fields in one positional call, and GetAllParams reads them back
 * in the same order under fixed keys. Float fields are written with two decimals and integers as
 * plain numbers, so a field nobody set reports as "-1" or "-1.00".
 */
namespace AnalyticsPack
{


    /// <summary>
    /// Состояние героя и параметры боя
    /// </summary>
    public class EventsFightings : IEngineParams
    {
        /// <summary>
        /// Выбранный герой
        /// </summary>
        public int character;

        /// <summary>
        /// Выбранный параметр силы и соответствующий размах ударов
        /// </summary>
        public float strenght_skill;

        /// <summary>
        /// Выбранный параметр здоровья и соответствующая протяженность здоровья
        /// </summary>
        public float health_skill;

        /// <summary>
        /// Если выбрана суперсила
        /// </summary>
        public float super_power;

        /// <summary>
        /// Reported under the shorter key "regen", not under the field name.
        /// </summary>
        public float regeneration;

        /// <summary>
        /// последние сумма денег у аккаунта, не изменялась за раунд
        /// </summary>
        public int money;

        /// <summary>
        /// выбранная локация
        /// </summary>
        public int location_current;

        /// <summary>
        /// Если бой не один, это номер по счету текущий бой
        /// </summary>
        public int number_of_fight;

        /// <summary>
        /// право, эпичный бой, в мафии бой
        /// </summary>
        public int type_of_game;

        /// <summary>
        /// The only float among the match settings; it is written with two decimals under
        /// "dif_of_game".
        /// </summary>
        public float difficult_of_game;

        /// <summary>
        /// номер VS текущего боя
        /// </summary>
        public int step_number;

        /// <summary>
        /// номер раунда
        /// </summary>
        public int round_number_current;

        /// <summary>
        /// An integer, so it is reported without decimals under the key "time_to_end".
        /// </summary>
        public int time_before_end_round;

        /// <summary>
        /// текущее здоровье
        /// </summary>
        public float character_health_current;

        /// <summary>
        /// текущее здоровье врага
        /// </summary>
        public float enemy_health_current;

        public int shooting_gallery;

        /// <summary>
        /// сила удара за последний раунд
        /// </summary>
        public float power;

        public int score_get;

        /// <summary>
        /// количество ударов
        /// </summary>
        public int hit_count;

        /// <summary>
        /// количество прыжков
        /// </summary>
        public int jump_count;

        public int stoop_count;

        public int protection_count;

        /// <summary>
        /// количество суперударов
        /// </summary>
        public int super_hit_count;

        /// <summary>
        /// Seeds every field with -1 through SetAllParams, so a value the caller never sets shows
        /// up as -1 in the output rather than as the default 0 and stays distinct from a real zero.
        /// </summary>
        public EventsFightings()
        {
            // The int literal -1 converts to float for the float parameters, so the same literal
            // fills all 23 positions.
            SetAllParams(-1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1);
        }

        /// <summary>
        /// Arguments are taken strictly by position, in field order, with ints and floats
        /// interleaved. Swapping two neighbouring ints such as step_number and round_number_current
        /// compiles and sends the values to the wrong keys. Every field is overwritten on each
        /// call, with no range checks.
        /// </summary>
        public void SetAllParams(
            int character,
            float strenght_skill,
            float health_skill,
            float super_power,
            float regeneration,

            int money,
            int location_current,

            int number_of_fight,
            int type_of_game,
            float difficult_of_game,
            int step_number,
            int round_number_current,
            int time_before_end_round,
            float character_health_current,
            float enemy_health_current,
            int shooting_gallery,
            float power,
            int score_get,
            int hit_count,
            int jump_count,
            int stoop_count,
            int protection_count,
            int super_hit_count)
        {
            this.character = character;
            this.strenght_skill = strenght_skill;
            this.health_skill = health_skill;
            this.super_power = super_power;
            this.regeneration = regeneration;
            this.money = money;
            this.location_current = location_current;
            this.number_of_fight = number_of_fight;
            this.type_of_game = type_of_game;
            this.difficult_of_game = difficult_of_game;
            this.step_number = step_number;
            this.round_number_current = round_number_current;
            this.time_before_end_round = time_before_end_round;
            this.character_health_current = character_health_current;
            this.enemy_health_current = enemy_health_current;
            this.shooting_gallery = shooting_gallery;
            this.power = power;
            this.score_get = score_get;
            this.hit_count = hit_count;
            this.jump_count = jump_count;
            this.stoop_count = stoop_count;
            this.protection_count = protection_count;
            this.super_hit_count = super_hit_count;
        }

        /// <summary>
        /// Builds a new dictionary on each call, so a caller can change the result without touching
        /// this object. Several keys differ from the field names: location_current becomes
        /// "loc_curr", step_number "step_num" and character_health_current "char_health_curr".
        /// Consumers must use these key strings.
        /// </summary>
        public System.Collections.Generic.Dictionary<string, string> GetAllParams()
        {
            // Runs the refresh hook before any field is read. Its body is empty, so the map holds
            // exactly the values last set.
            UpdateAllParams();

            System.Collections.Generic.Dictionary<string, string> parameters = new System.Collections.Generic.Dictionary<string, string>();
            // Dictionary.Add throws on a repeated key, so any entry added here needs a key this
            // method does not already use.
            parameters.Add("character", character.ToString());
            // The "0.00" format rounds to two places in the current culture. For example, 3.5
            // becomes "3.50" and -1 becomes "-1.00". Where the culture uses a comma as decimal
            // separator, the text reads "3,50".
            parameters.Add("strenght_skill", strenght_skill.ToString("0.00"));
            parameters.Add("health_skill", health_skill.ToString("0.00"));
            parameters.Add("super_power", super_power.ToString("0.00"));
            parameters.Add("regen", regeneration.ToString("0.00"));
            parameters.Add("money", money.ToString());
            parameters.Add("loc_curr", location_current.ToString());
            parameters.Add("number_of_fight", number_of_fight.ToString());
            parameters.Add("type_of_game", type_of_game.ToString());
            parameters.Add("dif_of_game", difficult_of_game.ToString("0.00"));
            parameters.Add("step_num", step_number.ToString());
            parameters.Add("round_num_curr", round_number_current.ToString());
            parameters.Add("time_to_end", time_before_end_round.ToString());
            parameters.Add("char_health_curr", character_health_current.ToString("0.00"));
            parameters.Add("enemy_health_curr", enemy_health_current.ToString("0.00"));
            parameters.Add("shooting_gallery", shooting_gallery.ToString());
            parameters.Add("power", power.ToString("0.00"));
            parameters.Add("score_get", score_get.ToString());
            parameters.Add("hit_count", hit_count.ToString());
            parameters.Add("jump_count", jump_count.ToString());
            parameters.Add("stoop_count", stoop_count.ToString());
            parameters.Add("protection_count", protection_count.ToString());
            parameters.Add("super_hit_count", super_hit_count.ToString());

            return parameters;
        }

        /// <summary>
        /// Empty hook called at the start of GetAllParams; code placed here runs before the fields
        /// are serialized.
        /// </summary>
        private void UpdateAllParams()
        {
        }
    }
}
