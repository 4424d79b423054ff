/*
 * Maps a code string to one of four result strings by checking which of four static tables has it
 * as a key. A static constructor fills the tables once, on first use of the class, and only when
 * eWx3g6sB7 called with 4 returns true. Before filling them it calls two setup methods on other
 * types. GetCountry checks the tables in a fixed order and returns the string that eS7tS8GM4 gives
 * for that table's index. It returns an empty string when the code is null, empty or in none of
 * the tables. Every key and value is built at run time by eS7tS8GM4 from an integer argument.
 */
using eC7UMYxffwgYWLHCJH;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SELVARIA.AnsiD20
{
    /// <summary>
    /// JC holds only static state, so every caller in the process shares the four tables, and they
    /// are built at most once.
    /// </summary>
    public static class JC
    {
        /// <summary>
        /// Codes of the first group. A code found here returns the group-one result even if it is
        /// also a key in a later table, because this table is checked first. It stays null unless
        /// the constructor's guarded branch runs.
        /// </summary>
        private static readonly Dictionary<string, string> groupOneCodes;

        /// <summary>
        /// Codes of the second group, checked only after a miss in group one. It is null until the
        /// guarded branch of the static constructor assigns it.
        /// </summary>
        private static readonly Dictionary<string, string> groupTwoCodes;

        /// <summary>
        /// Codes of the third group, checked only after misses in groups one and two. It is
        /// assigned by the same guarded branch.
        /// </summary>
        private static readonly Dictionary<string, string> groupThreeCodes;

        /// <summary>
        /// Codes of the fourth group, checked last. It is the final field the static constructor
        /// assigns.
        /// </summary>
        private static readonly Dictionary<string, string> groupFourCodes;

        /// <summary>
        /// Returns the string of the first group, from one to four, whose table has code as a key.
        /// Matching uses the dictionary's default string comparer, so it is exact and
        /// case-sensitive. A code with other casing or extra spaces finds no group and gets an
        /// empty string. Any non-empty code needs the tables to have been assigned by the static
        /// constructor.
        /// </summary>
        public static string GetCountry(string code)
        {
            // Null and empty codes are answered before any table is read. They return an empty
            // string even when the tables were never built.
            if (string.IsNullOrEmpty(code))
            {
                return string.Empty;
            }
            // Keys.Contains goes through ICollection<string>.Contains on the key collection, which
            // does a hashed key lookup rather than a scan. Each check costs about the same however
            // large the group is.
            if (groupOneCodes.Keys.Contains(code))
            {
                // The result depends only on which group matched, not on the code. For example,
                // every one of the 52 group-one codes returns the same string, the one eS7tS8GM4
                // gives for 238.
                return eCWcf2YQx4W78qU84W.etHPOCsowaidXHdSp8.eS7tS8GM4(238);
            }
            if (groupTwoCodes.Keys.Contains(code))
            {
                // Reached only when group one misses. Any group-two code returns the string for
                // 268.
                return eCWcf2YQx4W78qU84W.etHPOCsowaidXHdSp8.eS7tS8GM4(268);
            }
            if (groupThreeCodes.Keys.Contains(code))
            {
                // Reached only after misses in groups one and two. Any group-three code returns
                // the string for 328.
                return eCWcf2YQx4W78qU84W.etHPOCsowaidXHdSp8.eS7tS8GM4(328);
            }
            if (groupFourCodes.Keys.Contains(code))
            {
                // Group four is checked last. A code that is also a key in an earlier group never
                // reaches this branch, so it never gets the string for 344.
                return eCWcf2YQx4W78qU84W.etHPOCsowaidXHdSp8.eS7tS8GM4(344);
            }
            // Reached for any non-empty code that is in none of the four tables. The caller gets
            // the same empty string as for null or empty input, so the result alone can't tell
            // these cases apart.
            return string.Empty;
        }

        /// <summary>
        /// The runtime runs this once, before the first call to GetCountry, and blocks concurrent
        /// first callers until it finishes. If any step throws, such as an Add with a duplicate
        /// key, the type fails to initialize. Every later use of JC then throws
        /// TypeInitializationException instead of returning a result.
        /// </summary>
        static JC()
        {
            // The tables are built only when this call returns true. Otherwise all four fields
            // keep their default null, and only null or empty codes can be looked up without a
            // failure.
            if (eCWcf2YQx4W78qU84W.etHPOCsowaidXHdSp8.eWx3g6sB7(4))
            {
                // These two calls come before any key or value is requested from eS7tS8GM4. Any
                // table-filling step that should follow them must stay below them.
                enfggx3ynB5xbFmU9F.eEDJnT6xrAlUZGffbf.mkLdf8923rwE89zRgl4s();
                edVKxZeMKiqSgyh97v.SLV0fFIsptsZtjvFft17();
                // Each group is built in a local dictionary and stored in its field only after all
                // its Add calls succeed. If an Add fails, that field and every later field stay
                // unassigned.
                Dictionary<string, string> groupOne = new Dictionary<string, string>();
                // Each Add takes a key and a value from eS7tS8GM4. In every pair across the four
                // groups, the value's argument is the key's argument plus 8, such as 360 and 368
                // here. Add throws ArgumentException if two keys in the same group come out equal.
                // The same key may still appear in different groups, and then GetCountry's order
                // picks group one first.
                groupOne.Add(eCWcf2YQx4W78qU84W.etHPOCsowaidXHdSp8.eS7tS8GM4(360), eCWcf2YQx4W78qU84W.etHPOCsowaidXHdSp8.eS7tS8GM4(368));
                groupOne.Add(eCWcf2YQx4W78qU84W.etHPOCsowaidXHdSp8.eS7tS8GM4(386), eCWcf2YQx4W78qU84W.etHPOCsowaidXHdSp8.eS7tS8GM4(394));
                groupOne.Add(eCWcf2YQx4W78qU84W.etHPOCsowaidXHdSp8.eS7tS8GM4(410), eCWcf2YQx4W78qU84W.etHPOCsowaidXHdSp8.eS7tS8GM4(418));
                groupOne.Add(eCWcf2YQx4W78qU84W.etHPOCsowaidXHdSp8.eS7tS8GM4(436), eCWcf2YQx4W78qU84W.etHPOCsowaidXHdSp8.eS7tS8GM4(444));
                groupOne.Add(eCWcf2YQx4W78qU84W.etHPOCsowaidXHdSp8.eS7tS8GM4(464), eCWcf2YQx4W78qU84W.etHPOCsowaidXHdSp8.eS7tS8GM4(472));
                groupOne.Add(eCWcf2YQx4W78qU84W.etHPOCsowaidXHdSp8.eS7tS8GM4(496), eCWcf2YQx4W78qU84W.etHPOCsowaidXHdSp8.eS7tS8GM4(504));
                groupOne.Add(eCWcf2YQx4W78qU84W.etHPOCsowaidXHdSp8.eS7tS8GM4(524), eCWcf2YQx4W78qU84W.etHPOCsowaidXHdSp8.eS7tS8GM4(532));
                groupOne.Add(eCWcf2YQx4W78qU84W.etHPOCsowaidXHdSp8.eS7tS8GM4(558), eCWcf2YQx4W78qU84W.etHPOCsowaidXHdSp8.eS7tS8GM4(566));
                groupOne.Add(eCWcf2YQx4W78qU84W.etHPOCsowaidXHdSp8.eS7tS8GM4(586), eCWcf2YQx4W78qU84W.etHPOCsowaidXHdSp8.eS7tS8GM4(594));
                groupOne.Add(eCWcf2YQx4W78qU84W.etHPOCsowaidXHdSp8.eS7tS8GM4(638), eCWcf2YQx4W78qU84W.etHPOCsowaidXHdSp8.eS7tS8GM4(646));
                groupOne.Add(eCWcf2YQx4W78qU84W.etHPOCsowaidXHdSp8.eS7tS8GM4(664), eCWcf2YQx4W78qU84W.etHPOCsowaidXHdSp8.eS7tS8GM4(672));
                groupOne.Add(eCWcf2YQx4W78qU84W.etHPOCsowaidXHdSp8.eS7tS8GM4(690), eCWcf2YQx4W78qU84W.etHPOCsowaidXHdSp8.eS7tS8GM4(698));
                groupOne.Add(eCWcf2YQx4W78qU84W.etHPOCsowaidXHdSp8.eS7tS8GM4(714), eCWcf2YQx4W78qU84W.etHPOCsowaidXHdSp8.eS7tS8GM4(722));
                groupOne.Add(eCWcf2YQx4W78qU84W.etHPOCsowaidXHdSp8.eS7tS8GM4(736), eCWcf2YQx4W78qU84W.etHPOCsowaidXHdSp8.eS7tS8GM4(744));
                groupOne.Add(eCWcf2YQx4W78qU84W.etHPOCsowaidXHdSp8.eS7tS8GM4(764), eCWcf2YQx4W78qU84W.etHPOCsowaidXHdSp8.eS7tS8GM4(772));
                groupOne.Add(eCWcf2YQx4W78qU84W.etHPOCsowaidXHdSp8.eS7tS8GM4(790), eCWcf2YQx4W78qU84W.etHPOCsowaidXHdSp8.eS7tS8GM4(798));
                groupOne.Add(eCWcf2YQx4W78qU84W.etHPOCsowaidXHdSp8.eS7tS8GM4(810), eCWcf2YQx4W78qU84W.etHPOCsowaidXHdSp8.eS7tS8GM4(818));
                groupOne.Add(eCWcf2YQx4W78qU84W.etHPOCsowaidXHdSp8.eS7tS8GM4(834), eCWcf2YQx4W78qU84W.etHPOCsowaidXHdSp8.eS7tS8GM4(842));
                groupOne.Add(eCWcf2YQx4W78qU84W.etHPOCsowaidXHdSp8.eS7tS8GM4(862), eCWcf2YQx4W78qU84W.etHPOCsowaidXHdSp8.eS7tS8GM4(870));
                groupOne.Add(eCWcf2YQx4W78qU84W.etHPOCsowaidXHdSp8.eS7tS8GM4(892), eCWcf2YQx4W78qU84W.etHPOCsowaidXHdSp8.eS7tS8GM4(900));
                groupOne.Add(eCWcf2YQx4W78qU84W.etHPOCsowaidXHdSp8.eS7tS8GM4(914), eCWcf2YQx4W78qU84W.etHPOCsowaidXHdSp8.eS7tS8GM4(922));
                groupOne.Add(eCWcf2YQx4W78qU84W.etHPOCsowaidXHdSp8.eS7tS8GM4(942), eCWcf2YQx4W78qU84W.etHPOCsowaidXHdSp8.eS7tS8GM4(950));
                groupOne.Add(eCWcf2YQx4W78qU84W.etHPOCsowaidXHdSp8.eS7tS8GM4(980), eCWcf2YQx4W78qU84W.etHPOCsowaidXHdSp8.eS7tS8GM4(988));
                groupOne.Add(eCWcf2YQx4W78qU84W.etHPOCsowaidXHdSp8.eS7tS8GM4(1008), eCWcf2YQx4W78qU84W.etHPOCsowaidXHdSp8.eS7tS8GM4(1016));
                groupOne.Add(eCWcf2YQx4W78qU84W.etHPOCsowaidXHdSp8.eS7tS8GM4(1038), eCWcf2YQx4W78qU84W.etHPOCsowaidXHdSp8.eS7tS8GM4(1046));
                groupOne.Add(eCWcf2YQx4W78qU84W.etHPOCsowaidXHdSp8.eS7tS8GM4(1072), eCWcf2YQx4W78qU84W.etHPOCsowaidXHdSp8.eS7tS8GM4(1080));
                groupOne.Add(eCWcf2YQx4W78qU84W.etHPOCsowaidXHdSp8.eS7tS8GM4(1100), eCWcf2YQx4W78qU84W.etHPOCsowaidXHdSp8.eS7tS8GM4(1108));
                groupOne.Add(eCWcf2YQx4W78qU84W.etHPOCsowaidXHdSp8.eS7tS8GM4(1126), eCWcf2YQx4W78qU84W.etHPOCsowaidXHdSp8.eS7tS8GM4(1134));
                groupOne.Add(eCWcf2YQx4W78qU84W.etHPOCsowaidXHdSp8.eS7tS8GM4(1154), eCWcf2YQx4W78qU84W.etHPOCsowaidXHdSp8.eS7tS8GM4(1162));
                groupOne.Add(eCWcf2YQx4W78qU84W.etHPOCsowaidXHdSp8.eS7tS8GM4(1178), eCWcf2YQx4W78qU84W.etHPOCsowaidXHdSp8.eS7tS8GM4(1186));
                groupOne.Add(eCWcf2YQx4W78qU84W.etHPOCsowaidXHdSp8.eS7tS8GM4(1216), eCWcf2YQx4W78qU84W.etHPOCsowaidXHdSp8.eS7tS8GM4(1224));
                groupOne.Add(eCWcf2YQx4W78qU84W.etHPOCsowaidXHdSp8.eS7tS8GM4(1248), eCWcf2YQx4W78qU84W.etHPOCsowaidXHdSp8.eS7tS8GM4(1256));
                groupOne.Add(eCWcf2YQx4W78qU84W.etHPOCsowaidXHdSp8.eS7tS8GM4(1280), eCWcf2YQx4W78qU84W.etHPOCsowaidXHdSp8.eS7tS8GM4(1288));
                groupOne.Add(eCWcf2YQx4W78qU84W.etHPOCsowaidXHdSp8.eS7tS8GM4(1308), eCWcf2YQx4W78qU84W.etHPOCsowaidXHdSp8.eS7tS8GM4(1316));
                groupOne.Add(eCWcf2YQx4W78qU84W.etHPOCsowaidXHdSp8.eS7tS8GM4(1348), eCWcf2YQx4W78qU84W.etHPOCsowaidXHdSp8.eS7tS8GM4(1356));
                groupOne.Add(eCWcf2YQx4W78qU84W.etHPOCsowaidXHdSp8.eS7tS8GM4(1384), eCWcf2YQx4W78qU84W.etHPOCsowaidXHdSp8.eS7tS8GM4(1392));
                groupOne.Add(eCWcf2YQx4W78qU84W.etHPOCsowaidXHdSp8.eS7tS8GM4(1404), eCWcf2YQx4W78qU84W.etHPOCsowaidXHdSp8.eS7tS8GM4(1412));
                groupOne.Add(eCWcf2YQx4W78qU84W.etHPOCsowaidXHdSp8.eS7tS8GM4(1432), eCWcf2YQx4W78qU84W.etHPOCsowaidXHdSp8.eS7tS8GM4(1440));
                groupOne.Add(eCWcf2YQx4W78qU84W.etHPOCsowaidXHdSp8.eS7tS8GM4(1456), eCWcf2YQx4W78qU84W.etHPOCsowaidXHdSp8.eS7tS8GM4(1464));
                groupOne.Add(eCWcf2YQx4W78qU84W.etHPOCsowaidXHdSp8.eS7tS8GM4(1492), eCWcf2YQx4W78qU84W.etHPOCsowaidXHdSp8.eS7tS8GM4(1500));
                groupOne.Add(eCWcf2YQx4W78qU84W.etHPOCsowaidXHdSp8.eS7tS8GM4(1528), eCWcf2YQx4W78qU84W.etHPOCsowaidXHdSp8.eS7tS8GM4(1536));
                groupOne.Add(eCWcf2YQx4W78qU84W.etHPOCsowaidXHdSp8.eS7tS8GM4(1568), eCWcf2YQx4W78qU84W.etHPOCsowaidXHdSp8.eS7tS8GM4(1576));
                groupOne.Add(eCWcf2YQx4W78qU84W.etHPOCsowaidXHdSp8.eS7tS8GM4(1604), eCWcf2YQx4W78qU84W.etHPOCsowaidXHdSp8.eS7tS8GM4(1612));
                groupOne.Add(eCWcf2YQx4W78qU84W.etHPOCsowaidXHdSp8.eS7tS8GM4(1634), eCWcf2YQx4W78qU84W.etHPOCsowaidXHdSp8.eS7tS8GM4(1642));
                groupOne.Add(eCWcf2YQx4W78qU84W.etHPOCsowaidXHdSp8.eS7tS8GM4(1656), eCWcf2YQx4W78qU84W.etHPOCsowaidXHdSp8.eS7tS8GM4(1664));
                groupOne.Add(eCWcf2YQx4W78qU84W.etHPOCsowaidXHdSp8.eS7tS8GM4(1676), eCWcf2YQx4W78qU84W.etHPOCsowaidXHdSp8.eS7tS8GM4(1684));
                groupOne.Add(eCWcf2YQx4W78qU84W.etHPOCsowaidXHdSp8.eS7tS8GM4(1702), eCWcf2YQx4W78qU84W.etHPOCsowaidXHdSp8.eS7tS8GM4(1710));
                groupOne.Add(eCWcf2YQx4W78qU84W.etHPOCsowaidXHdSp8.eS7tS8GM4(1730), eCWcf2YQx4W78qU84W.etHPOCsowaidXHdSp8.eS7tS8GM4(1738));
                groupOne.Add(eCWcf2YQx4W78qU84W.etHPOCsowaidXHdSp8.eS7tS8GM4(1762), eCWcf2YQx4W78qU84W.etHPOCsowaidXHdSp8.eS7tS8GM4(1770));
                groupOne.Add(eCWcf2YQx4W78qU84W.etHPOCsowaidXHdSp8.eS7tS8GM4(1800), eCWcf2YQx4W78qU84W.etHPOCsowaidXHdSp8.eS7tS8GM4(1808));
                groupOne.Add(eCWcf2YQx4W78qU84W.etHPOCsowaidXHdSp8.eS7tS8GM4(1830), eCWcf2YQx4W78qU84W.etHPOCsowaidXHdSp8.eS7tS8GM4(1838));
                groupOne.Add(eCWcf2YQx4W78qU84W.etHPOCsowaidXHdSp8.eS7tS8GM4(1856), eCWcf2YQx4W78qU84W.etHPOCsowaidXHdSp8.eS7tS8GM4(1864));
                // Group one is complete with 52 entries and is published to its field in one
                // assignment.
                groupOneCodes = groupOne;
                // Group two follows the same pattern: a local dictionary filled pair by pair, then
                // stored.
                Dictionary<string, string> groupTwo = new Dictionary<string, string>();
                // The first of 9 group-two pairs. Its arguments, 1924 and 1932, also differ by 8.
                groupTwo.Add(eCWcf2YQx4W78qU84W.etHPOCsowaidXHdSp8.eS7tS8GM4(1924), eCWcf2YQx4W78qU84W.etHPOCsowaidXHdSp8.eS7tS8GM4(1932));
                groupTwo.Add(eCWcf2YQx4W78qU84W.etHPOCsowaidXHdSp8.eS7tS8GM4(1964), eCWcf2YQx4W78qU84W.etHPOCsowaidXHdSp8.eS7tS8GM4(1972));
                groupTwo.Add(eCWcf2YQx4W78qU84W.etHPOCsowaidXHdSp8.eS7tS8GM4(2036), eCWcf2YQx4W78qU84W.etHPOCsowaidXHdSp8.eS7tS8GM4(2044));
                groupTwo.Add(eCWcf2YQx4W78qU84W.etHPOCsowaidXHdSp8.eS7tS8GM4(2056), eCWcf2YQx4W78qU84W.etHPOCsowaidXHdSp8.eS7tS8GM4(2064));
                groupTwo.Add(eCWcf2YQx4W78qU84W.etHPOCsowaidXHdSp8.eS7tS8GM4(2100), eCWcf2YQx4W78qU84W.etHPOCsowaidXHdSp8.eS7tS8GM4(2108));
                groupTwo.Add(eCWcf2YQx4W78qU84W.etHPOCsowaidXHdSp8.eS7tS8GM4(2160), eCWcf2YQx4W78qU84W.etHPOCsowaidXHdSp8.eS7tS8GM4(2168));
                groupTwo.Add(eCWcf2YQx4W78qU84W.etHPOCsowaidXHdSp8.eS7tS8GM4(2182), eCWcf2YQx4W78qU84W.etHPOCsowaidXHdSp8.eS7tS8GM4(2190));
                groupTwo.Add(eCWcf2YQx4W78qU84W.etHPOCsowaidXHdSp8.eS7tS8GM4(2216), eCWcf2YQx4W78qU84W.etHPOCsowaidXHdSp8.eS7tS8GM4(2224));
                groupTwo.Add(eCWcf2YQx4W78qU84W.etHPOCsowaidXHdSp8.eS7tS8GM4(2280), eCWcf2YQx4W78qU84W.etHPOCsowaidXHdSp8.eS7tS8GM4(2288));
                // Group two, with 9 entries, is stored only after group one was stored
                // successfully.
                groupTwoCodes = groupTwo;
                // Group three uses its own dictionary, so its keys only need to be distinct from
                // each other, not from keys in groups one and two.
                Dictionary<string, string> groupThree = new Dictionary<string, string>();
                // The first of 13 group-three pairs, with the key from 2314 and the value from
                // 2322.
                groupThree.Add(eCWcf2YQx4W78qU84W.etHPOCsowaidXHdSp8.eS7tS8GM4(2314), eCWcf2YQx4W78qU84W.etHPOCsowaidXHdSp8.eS7tS8GM4(2322));
                groupThree.Add(eCWcf2YQx4W78qU84W.etHPOCsowaidXHdSp8.eS7tS8GM4(2340), eCWcf2YQx4W78qU84W.etHPOCsowaidXHdSp8.eS7tS8GM4(2348));
                groupThree.Add(eCWcf2YQx4W78qU84W.etHPOCsowaidXHdSp8.eS7tS8GM4(2384), eCWcf2YQx4W78qU84W.etHPOCsowaidXHdSp8.eS7tS8GM4(2392));
                groupThree.Add(eCWcf2YQx4W78qU84W.etHPOCsowaidXHdSp8.eS7tS8GM4(2412), eCWcf2YQx4W78qU84W.etHPOCsowaidXHdSp8.eS7tS8GM4(2420));
                groupThree.Add(eCWcf2YQx4W78qU84W.etHPOCsowaidXHdSp8.eS7tS8GM4(2450), eCWcf2YQx4W78qU84W.etHPOCsowaidXHdSp8.eS7tS8GM4(2458));
                groupThree.Add(eCWcf2YQx4W78qU84W.etHPOCsowaidXHdSp8.eS7tS8GM4(2512), eCWcf2YQx4W78qU84W.etHPOCsowaidXHdSp8.eS7tS8GM4(2520));
                groupThree.Add(eCWcf2YQx4W78qU84W.etHPOCsowaidXHdSp8.eS7tS8GM4(2562), eCWcf2YQx4W78qU84W.etHPOCsowaidXHdSp8.eS7tS8GM4(2570));
                groupThree.Add(eCWcf2YQx4W78qU84W.etHPOCsowaidXHdSp8.eS7tS8GM4(2596), eCWcf2YQx4W78qU84W.etHPOCsowaidXHdSp8.eS7tS8GM4(2604));
                groupThree.Add(eCWcf2YQx4W78qU84W.etHPOCsowaidXHdSp8.eS7tS8GM4(2622), eCWcf2YQx4W78qU84W.etHPOCsowaidXHdSp8.eS7tS8GM4(2630));
                groupThree.Add(eCWcf2YQx4W78qU84W.etHPOCsowaidXHdSp8.eS7tS8GM4(2648), eCWcf2YQx4W78qU84W.etHPOCsowaidXHdSp8.eS7tS8GM4(2656));
                groupThree.Add(eCWcf2YQx4W78qU84W.etHPOCsowaidXHdSp8.eS7tS8GM4(2700), eCWcf2YQx4W78qU84W.etHPOCsowaidXHdSp8.eS7tS8GM4(2708));
                groupThree.Add(eCWcf2YQx4W78qU84W.etHPOCsowaidXHdSp8.eS7tS8GM4(2724), eCWcf2YQx4W78qU84W.etHPOCsowaidXHdSp8.eS7tS8GM4(2732));
                groupThree.Add(eCWcf2YQx4W78qU84W.etHPOCsowaidXHdSp8.eS7tS8GM4(2760), eCWcf2YQx4W78qU84W.etHPOCsowaidXHdSp8.eS7tS8GM4(2768));
                // Group three is stored with 13 entries. A failure in any of its Add calls leaves
                // both this field and group four's field null.
                groupThreeCodes = groupThree;
                // Group four, the last and second-largest table, is built the same way.
                Dictionary<string, string> groupFour = new Dictionary<string, string>();
                // The first of 32 group-four pairs, with the key from 2802 and the value from
                // 2810.
                groupFour.Add(eCWcf2YQx4W78qU84W.etHPOCsowaidXHdSp8.eS7tS8GM4(2802), eCWcf2YQx4W78qU84W.etHPOCsowaidXHdSp8.eS7tS8GM4(2810));
                groupFour.Add(eCWcf2YQx4W78qU84W.etHPOCsowaidXHdSp8.eS7tS8GM4(2842), eCWcf2YQx4W78qU84W.etHPOCsowaidXHdSp8.eS7tS8GM4(2850));
                groupFour.Add(eCWcf2YQx4W78qU84W.etHPOCsowaidXHdSp8.eS7tS8GM4(2896), eCWcf2YQx4W78qU84W.etHPOCsowaidXHdSp8.eS7tS8GM4(2904));
                groupFour.Add(eCWcf2YQx4W78qU84W.etHPOCsowaidXHdSp8.eS7tS8GM4(2946), eCWcf2YQx4W78qU84W.etHPOCsowaidXHdSp8.eS7tS8GM4(2954));
                groupFour.Add(eCWcf2YQx4W78qU84W.etHPOCsowaidXHdSp8.eS7tS8GM4(2974), eCWcf2YQx4W78qU84W.etHPOCsowaidXHdSp8.eS7tS8GM4(2982));
                groupFour.Add(eCWcf2YQx4W78qU84W.etHPOCsowaidXHdSp8.eS7tS8GM4(3004), eCWcf2YQx4W78qU84W.etHPOCsowaidXHdSp8.eS7tS8GM4(3012));
                groupFour.Add(eCWcf2YQx4W78qU84W.etHPOCsowaidXHdSp8.eS7tS8GM4(3030), eCWcf2YQx4W78qU84W.etHPOCsowaidXHdSp8.eS7tS8GM4(3038));
                groupFour.Add(eCWcf2YQx4W78qU84W.etHPOCsowaidXHdSp8.eS7tS8GM4(3054), eCWcf2YQx4W78qU84W.etHPOCsowaidXHdSp8.eS7tS8GM4(3062));
                groupFour.Add(eCWcf2YQx4W78qU84W.etHPOCsowaidXHdSp8.eS7tS8GM4(3106), eCWcf2YQx4W78qU84W.etHPOCsowaidXHdSp8.eS7tS8GM4(3114));
                groupFour.Add(eCWcf2YQx4W78qU84W.etHPOCsowaidXHdSp8.eS7tS8GM4(3164), eCWcf2YQx4W78qU84W.etHPOCsowaidXHdSp8.eS7tS8GM4(3172));
                groupFour.Add(eCWcf2YQx4W78qU84W.etHPOCsowaidXHdSp8.eS7tS8GM4(3190), eCWcf2YQx4W78qU84W.etHPOCsowaidXHdSp8.eS7tS8GM4(3198));
                groupFour.Add(eCWcf2YQx4W78qU84W.etHPOCsowaidXHdSp8.eS7tS8GM4(3234), eCWcf2YQx4W78qU84W.etHPOCsowaidXHdSp8.eS7tS8GM4(3242));
                groupFour.Add(eCWcf2YQx4W78qU84W.etHPOCsowaidXHdSp8.eS7tS8GM4(3262), eCWcf2YQx4W78qU84W.etHPOCsowaidXHdSp8.eS7tS8GM4(3270));
                groupFour.Add(eCWcf2YQx4W78qU84W.etHPOCsowaidXHdSp8.eS7tS8GM4(3294), eCWcf2YQx4W78qU84W.etHPOCsowaidXHdSp8.eS7tS8GM4(3302));
                groupFour.Add(eCWcf2YQx4W78qU84W.etHPOCsowaidXHdSp8.eS7tS8GM4(3320), eCWcf2YQx4W78qU84W.etHPOCsowaidXHdSp8.eS7tS8GM4(3328));
                groupFour.Add(eCWcf2YQx4W78qU84W.etHPOCsowaidXHdSp8.eS7tS8GM4(3346), eCWcf2YQx4W78qU84W.etHPOCsowaidXHdSp8.eS7tS8GM4(3354));
                groupFour.Add(eCWcf2YQx4W78qU84W.etHPOCsowaidXHdSp8.eS7tS8GM4(3396), eCWcf2YQx4W78qU84W.etHPOCsowaidXHdSp8.eS7tS8GM4(3404));
                groupFour.Add(eCWcf2YQx4W78qU84W.etHPOCsowaidXHdSp8.eS7tS8GM4(3422), eCWcf2YQx4W78qU84W.etHPOCsowaidXHdSp8.eS7tS8GM4(3430));
                groupFour.Add(eCWcf2YQx4W78qU84W.etHPOCsowaidXHdSp8.eS7tS8GM4(3448), eCWcf2YQx4W78qU84W.etHPOCsowaidXHdSp8.eS7tS8GM4(3456));
                groupFour.Add(eCWcf2YQx4W78qU84W.etHPOCsowaidXHdSp8.eS7tS8GM4(3480), eCWcf2YQx4W78qU84W.etHPOCsowaidXHdSp8.eS7tS8GM4(3488));
                groupFour.Add(eCWcf2YQx4W78qU84W.etHPOCsowaidXHdSp8.eS7tS8GM4(3504), eCWcf2YQx4W78qU84W.etHPOCsowaidXHdSp8.eS7tS8GM4(3512));
                groupFour.Add(eCWcf2YQx4W78qU84W.etHPOCsowaidXHdSp8.eS7tS8GM4(3528), eCWcf2YQx4W78qU84W.etHPOCsowaidXHdSp8.eS7tS8GM4(3536));
                groupFour.Add(eCWcf2YQx4W78qU84W.etHPOCsowaidXHdSp8.eS7tS8GM4(3564), eCWcf2YQx4W78qU84W.etHPOCsowaidXHdSp8.eS7tS8GM4(3572));
                groupFour.Add(eCWcf2YQx4W78qU84W.etHPOCsowaidXHdSp8.eS7tS8GM4(3616), eCWcf2YQx4W78qU84W.etHPOCsowaidXHdSp8.eS7tS8GM4(3624));
                groupFour.Add(eCWcf2YQx4W78qU84W.etHPOCsowaidXHdSp8.eS7tS8GM4(3642), eCWcf2YQx4W78qU84W.etHPOCsowaidXHdSp8.eS7tS8GM4(3650));
                groupFour.Add(eCWcf2YQx4W78qU84W.etHPOCsowaidXHdSp8.eS7tS8GM4(3684), eCWcf2YQx4W78qU84W.etHPOCsowaidXHdSp8.eS7tS8GM4(3692));
                groupFour.Add(eCWcf2YQx4W78qU84W.etHPOCsowaidXHdSp8.eS7tS8GM4(3708), eCWcf2YQx4W78qU84W.etHPOCsowaidXHdSp8.eS7tS8GM4(3716));
                groupFour.Add(eCWcf2YQx4W78qU84W.etHPOCsowaidXHdSp8.eS7tS8GM4(3740), eCWcf2YQx4W78qU84W.etHPOCsowaidXHdSp8.eS7tS8GM4(3748));
                groupFour.Add(eCWcf2YQx4W78qU84W.etHPOCsowaidXHdSp8.eS7tS8GM4(3766), eCWcf2YQx4W78qU84W.etHPOCsowaidXHdSp8.eS7tS8GM4(3774));
                groupFour.Add(eCWcf2YQx4W78qU84W.etHPOCsowaidXHdSp8.eS7tS8GM4(3794), eCWcf2YQx4W78qU84W.etHPOCsowaidXHdSp8.eS7tS8GM4(3802));
                groupFour.Add(eCWcf2YQx4W78qU84W.etHPOCsowaidXHdSp8.eS7tS8GM4(3834), eCWcf2YQx4W78qU84W.etHPOCsowaidXHdSp8.eS7tS8GM4(3842));
                groupFour.Add(eCWcf2YQx4W78qU84W.etHPOCsowaidXHdSp8.eS7tS8GM4(3860), eCWcf2YQx4W78qU84W.etHPOCsowaidXHdSp8.eS7tS8GM4(3868));
                // Assigned last, so once this field is set all four tables are in place for
                // GetCountry.
                groupFourCodes = groupFour;
            }
        }
    }
}
