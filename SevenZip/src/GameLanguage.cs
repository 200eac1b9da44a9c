/*
 * Holds numbered integer ids and builds localized and English time and date labels from some of
 * them. Each LANG_n field is a mutable static int whose value equals the number in its name. Only
 * LANG_38 to LANG_41, LANG_69 and LANG_70 are read here. Each of those is read by one property
 * that passes it to ClientLanguageData.Instance.GetLanguage on every get and returns the result
 * uncached. The En members need no lookup: four return fixed letter labels and two index private
 * English tables by a 1-based month or day number.
 */
using UnityEngine;

/// <summary>
/// Derives from MonoBehaviour, but every member declared here is static, so all of it is reached
/// through the class name and none of it needs an instance of this component in a scene.
/// </summary>
public class GameLanguage : MonoBehaviour
{
    /// <summary>
    /// Values run from 1 to 365 without a break. Because these are static fields rather than const,
    /// a caller reads each value when its code runs. Any assignment to a field from anywhere
    /// changes the id every later reader sees: setting LANG_38 to 500 would make Day fetch entry
    /// 500 from then on.
    /// </summary>
    public static int LANG_1 = 1;
    public static int LANG_2 = 2;
    public static int LANG_3 = 3;
    public static int LANG_4 = 4;
    public static int LANG_5 = 5;
    public static int LANG_6 = 6;
    public static int LANG_7 = 7;
    public static int LANG_8 = 8;
    public static int LANG_9 = 9;
    public static int LANG_10 = 10;
    public static int LANG_11 = 11;
    public static int LANG_12 = 12;
    public static int LANG_13 = 13;
    public static int LANG_14 = 14;
    public static int LANG_15 = 15;
    public static int LANG_16 = 16;
    public static int LANG_17 = 17;
    public static int LANG_18 = 18;
    public static int LANG_19 = 19;
    public static int LANG_20 = 20;
    public static int LANG_21 = 21;
    public static int LANG_22 = 22;
    public static int LANG_23 = 23;
    public static int LANG_24 = 24;
    public static int LANG_25 = 25;
    public static int LANG_26 = 26;
    public static int LANG_27 = 27;
    public static int LANG_28 = 28;
    public static int LANG_29 = 29;
    public static int LANG_30 = 30;
    public static int LANG_31 = 31;
    public static int LANG_32 = 32;
    public static int LANG_33 = 33;
    public static int LANG_34 = 34;
    public static int LANG_35 = 35;
    public static int LANG_36 = 36;
    public static int LANG_37 = 37;
    /// <summary>
    /// LANG_38 to LANG_41 are the four ids that the Day, Hour, Min and Sec properties below pass
    /// on.
    /// </summary>
    public static int LANG_38 = 38; //Day
    public static int LANG_39 = 39; //Hour
    public static int LANG_40 = 40; //Minute
    public static int LANG_41 = 41; //Seconds
    public static int LANG_42 = 42;
    public static int LANG_43 = 43;
    public static int LANG_44 = 44;
    public static int LANG_45 = 45;
    public static int LANG_46 = 46;
    public static int LANG_47 = 47;
    public static int LANG_48 = 48;
    public static int LANG_49 = 49;
    public static int LANG_50 = 50;
    public static int LANG_51 = 51;
    public static int LANG_52 = 52;
    public static int LANG_53 = 53;
    public static int LANG_54 = 54;
    public static int LANG_55 = 55;
    public static int LANG_56 = 56;
    public static int LANG_57 = 57;
    public static int LANG_58 = 58;
    public static int LANG_59 = 59;
    public static int LANG_60 = 60;
    public static int LANG_61 = 61;
    public static int LANG_62 = 62;
    public static int LANG_63 = 63;
    public static int LANG_64 = 64;
    public static int LANG_65 = 65;
    public static int LANG_66 = 66;
    public static int LANG_67 = 67;
    public static int LANG_68 = 68;
    /// <summary>
    /// LANG_69 and LANG_70 are read by Month and Ri. Ri, not Day, uses LANG_70, so the two day
    /// labels come from separate entries.
    /// </summary>
    public static int LANG_69 = 69; //month
    public static int LANG_70 = 70; //day
    public static int LANG_71 = 71;
    public static int LANG_72 = 72;
    public static int LANG_73 = 73;
    public static int LANG_74 = 74;
    public static int LANG_75 = 75;
    public static int LANG_76 = 76;
    public static int LANG_77 = 77;
    public static int LANG_78 = 78;
    public static int LANG_79 = 79;
    public static int LANG_80 = 80;
    public static int LANG_81 = 81;
    public static int LANG_82 = 82;
    public static int LANG_83 = 83;
    public static int LANG_84 = 84;
    public static int LANG_85 = 85;
    public static int LANG_86 = 86;
    public static int LANG_87 = 87;
    public static int LANG_88 = 88;
    public static int LANG_89 = 89;
    public static int LANG_90 = 90;
    public static int LANG_91 = 91;
    public static int LANG_92 = 92;
    public static int LANG_93 = 93;
    public static int LANG_94 = 94;
    public static int LANG_95 = 95;
    public static int LANG_96 = 96;
    public static int LANG_97 = 97;
    public static int LANG_98 = 98;
    public static int LANG_99 = 99;
    public static int LANG_100 = 100;
    public static int LANG_101 = 101;
    public static int LANG_102 = 102;
    public static int LANG_103 = 103;
    public static int LANG_104 = 104;
    public static int LANG_105 = 105;
    public static int LANG_106 = 106;
    public static int LANG_107 = 107;
    public static int LANG_108 = 108;
    public static int LANG_109 = 109;
    public static int LANG_110 = 110;
    public static int LANG_111 = 111;
    public static int LANG_112 = 112;
    public static int LANG_113 = 113;
    public static int LANG_114 = 114;
    public static int LANG_115 = 115;
    public static int LANG_116 = 116;
    public static int LANG_117 = 117;
    public static int LANG_118 = 118;
    public static int LANG_119 = 119;
    public static int LANG_120 = 120;
    public static int LANG_121 = 121;
    public static int LANG_122 = 122;
    public static int LANG_123 = 123;
    public static int LANG_124 = 124;
    public static int LANG_125 = 125;
    public static int LANG_126 = 126;
    public static int LANG_127 = 127;
    public static int LANG_128 = 128;
    public static int LANG_129 = 129;
    public static int LANG_130 = 130;
    public static int LANG_131 = 131;
    public static int LANG_132 = 132;
    public static int LANG_133 = 133;
    public static int LANG_134 = 134;
    public static int LANG_135 = 135;
    public static int LANG_136 = 136;
    public static int LANG_137 = 137;
    public static int LANG_138 = 138;
    public static int LANG_139 = 139;
    public static int LANG_140 = 140;
    public static int LANG_141 = 141;
    public static int LANG_142 = 142;
    public static int LANG_143 = 143;
    public static int LANG_144 = 144;
    public static int LANG_145 = 145;
    public static int LANG_146 = 146;
    public static int LANG_147 = 147;
    public static int LANG_148 = 148;
    public static int LANG_149 = 149;
    public static int LANG_150 = 150;
    public static int LANG_151 = 151;
    public static int LANG_152 = 152;
    public static int LANG_153 = 153;
    public static int LANG_154 = 154;
    public static int LANG_155 = 155;
    public static int LANG_156 = 156;
    public static int LANG_157 = 157;
    public static int LANG_158 = 158;
    public static int LANG_159 = 159;
    public static int LANG_160 = 160;
    public static int LANG_161 = 161;
    public static int LANG_162 = 162;
    public static int LANG_163 = 163;
    public static int LANG_164 = 164;
    public static int LANG_165 = 165;
    public static int LANG_166 = 166;
    public static int LANG_167 = 167;
    public static int LANG_168 = 168;
    public static int LANG_169 = 169;
    public static int LANG_170 = 170;
    public static int LANG_171 = 171;
    public static int LANG_172 = 172;
    public static int LANG_173 = 173;
    public static int LANG_174 = 174;
    public static int LANG_175 = 175;
    public static int LANG_176 = 176;
    public static int LANG_177 = 177;
    public static int LANG_178 = 178;
    public static int LANG_179 = 179;
    public static int LANG_180 = 180;
    public static int LANG_181 = 181;
    public static int LANG_182 = 182;
    public static int LANG_183 = 183;
    public static int LANG_184 = 184;
    public static int LANG_185 = 185;
    public static int LANG_186 = 186;
    public static int LANG_187 = 187;
    public static int LANG_188 = 188;
    public static int LANG_189 = 189;
    public static int LANG_190 = 190;
    public static int LANG_191 = 191;
    public static int LANG_192 = 192;
    public static int LANG_193 = 193;
    public static int LANG_194 = 194;
    public static int LANG_195 = 195;
    public static int LANG_196 = 196;
    public static int LANG_197 = 197;
    public static int LANG_198 = 198;
    public static int LANG_199 = 199;
    public static int LANG_200 = 200;
    public static int LANG_201 = 201;
    public static int LANG_202 = 202;
    public static int LANG_203 = 203;
    public static int LANG_204 = 204;
    public static int LANG_205 = 205;
    public static int LANG_206 = 206;
    public static int LANG_207 = 207;
    public static int LANG_208 = 208;
    public static int LANG_209 = 209;
    public static int LANG_210 = 210;
    public static int LANG_211 = 211;
    public static int LANG_212 = 212;
    public static int LANG_213 = 213;
    public static int LANG_214 = 214;
    public static int LANG_215 = 215;
    public static int LANG_216 = 216;
    public static int LANG_217 = 217;
    public static int LANG_218 = 218;
    public static int LANG_219 = 219;
    public static int LANG_220 = 220;
    public static int LANG_221 = 221;
    public static int LANG_222 = 222;
    public static int LANG_223 = 223;
    public static int LANG_224 = 224;
    public static int LANG_225 = 225;
    public static int LANG_226 = 226;
    public static int LANG_227 = 227;
    public static int LANG_228 = 228;
    public static int LANG_229 = 229;
    public static int LANG_230 = 230;
    public static int LANG_231 = 231;
    public static int LANG_232 = 232;
    public static int LANG_233 = 233;
    public static int LANG_234 = 234;
    public static int LANG_235 = 235;
    public static int LANG_236 = 236;
    public static int LANG_237 = 237;
    public static int LANG_238 = 238;
    public static int LANG_239 = 239;
    public static int LANG_240 = 240;
    public static int LANG_241 = 241;
    public static int LANG_242 = 242;
    public static int LANG_243 = 243;
    public static int LANG_244 = 244;
    public static int LANG_245 = 245;
    public static int LANG_246 = 246;
    public static int LANG_247 = 247;
    public static int LANG_248 = 248;
    public static int LANG_249 = 249;
    public static int LANG_250 = 250;
    public static int LANG_251 = 251;
    public static int LANG_252 = 252;
    public static int LANG_253 = 253;
    public static int LANG_254 = 254;
    public static int LANG_255 = 255;
    public static int LANG_256 = 256;
    public static int LANG_257 = 257;
    public static int LANG_258 = 258;
    public static int LANG_259 = 259;
    public static int LANG_260 = 260;
    public static int LANG_261 = 261;
    public static int LANG_262 = 262;
    public static int LANG_263 = 263;
    public static int LANG_264 = 264;
    public static int LANG_265 = 265;
    public static int LANG_266 = 266;
    public static int LANG_267 = 267;
    public static int LANG_268 = 268;
    public static int LANG_269 = 269;
    public static int LANG_270 = 270;
    public static int LANG_271 = 271;
    public static int LANG_272 = 272;
    public static int LANG_273 = 273;
    public static int LANG_274 = 274;
    public static int LANG_275 = 275;
    public static int LANG_276 = 276;
    public static int LANG_277 = 277;
    public static int LANG_278 = 278;
    public static int LANG_279 = 279;
    public static int LANG_280 = 280;
    public static int LANG_281 = 281;
    public static int LANG_282 = 282;
    public static int LANG_283 = 283;
    public static int LANG_284 = 284;
    public static int LANG_285 = 285;
    public static int LANG_286 = 286;
    public static int LANG_287 = 287;
    public static int LANG_288 = 288;
    public static int LANG_289 = 289;
    public static int LANG_290 = 290;
    public static int LANG_291 = 291;
    public static int LANG_292 = 292;
    public static int LANG_293 = 293;
    public static int LANG_294 = 294;
    public static int LANG_295 = 295;
    public static int LANG_296 = 296;
    public static int LANG_297 = 297;
    public static int LANG_298 = 298;
    public static int LANG_299 = 299;
    public static int LANG_300 = 300;
    public static int LANG_301 = 301;
    public static int LANG_302 = 302;
    public static int LANG_303 = 303;
    public static int LANG_304 = 304;
    public static int LANG_305 = 305;
    public static int LANG_306 = 306;
    public static int LANG_307 = 307;
    public static int LANG_308 = 308;
    public static int LANG_309 = 309;
    public static int LANG_310 = 310;
    public static int LANG_311 = 311;
    public static int LANG_312 = 312;
    public static int LANG_313 = 313;
    public static int LANG_314 = 314;
    public static int LANG_315 = 315;
    public static int LANG_316 = 316;
    public static int LANG_317 = 317;
    public static int LANG_318 = 318;
    public static int LANG_319 = 319;
    public static int LANG_320 = 320;
    public static int LANG_321 = 321;
    public static int LANG_322 = 322;
    public static int LANG_323 = 323;
    public static int LANG_324 = 324;
    public static int LANG_325 = 325;
    public static int LANG_326 = 326;
    public static int LANG_327 = 327;
    public static int LANG_328 = 328;
    public static int LANG_329 = 329;
    public static int LANG_330 = 330;
    public static int LANG_331 = 331;
    public static int LANG_332 = 332;
    public static int LANG_333 = 333;
    public static int LANG_334 = 334;
    public static int LANG_335 = 335;
    public static int LANG_336 = 336;
    public static int LANG_337 = 337;
    public static int LANG_338 = 338;
    public static int LANG_339 = 339;
    public static int LANG_340 = 340;
    public static int LANG_341 = 341;
    public static int LANG_342 = 342;
    public static int LANG_343 = 343;
    public static int LANG_344 = 344;
    public static int LANG_345 = 345;
    public static int LANG_346 = 346;
    public static int LANG_347 = 347;
    public static int LANG_348 = 348;
    public static int LANG_349 = 349;
    public static int LANG_350 = 350;
    public static int LANG_351 = 351;
    public static int LANG_352 = 352;
    public static int LANG_353 = 353;
    public static int LANG_354 = 354;
    public static int LANG_355 = 355;
    public static int LANG_356 = 356;
    public static int LANG_357 = 357;
    public static int LANG_358 = 358;
    public static int LANG_359 = 359;
    public static int LANG_360 = 360;
    public static int LANG_361 = 361;
    public static int LANG_362 = 362;
    public static int LANG_363 = 363;
    public static int LANG_364 = 364;
    public static int LANG_365 = 365;
    /// <summary>
    /// The sequence resumes at 368 after 365; no fields exist for 366 and 367, so those ids cannot
    /// be named through this class.
    /// </summary>
    public static int LANG_368 = 368;
    public static int LANG_369 = 369;
    /// <summary>
    /// 370 to 373 have no fields either; from 374 the run is unbroken up to 391.
    /// </summary>
    public static int LANG_374 = 374;
    public static int LANG_375 = 375;
    public static int LANG_376 = 376;
    public static int LANG_377 = 377;
    public static int LANG_378 = 378;
    public static int LANG_379 = 379;
    public static int LANG_380 = 380;
    public static int LANG_381 = 381;
    public static int LANG_382 = 382;
    public static int LANG_383 = 383;
    public static int LANG_384 = 384;
    public static int LANG_385 = 385;
    public static int LANG_386 = 386;
    public static int LANG_387 = 387;
    public static int LANG_388 = 388;
    public static int LANG_389 = 389;
    public static int LANG_390 = 390;
    public static int LANG_391 = 391;
    /// <summary>
    /// A second block starts at 10001 and rises by one, far above the first block's top value of
    /// 391, so the two ranges cannot overlap.
    /// </summary>
    public static int LANG_10001 = 10001;
    public static int LANG_10002 = 10002;
    public static int LANG_10003 = 10003;
    public static int LANG_10004 = 10004;
    public static int LANG_10005 = 10005;
    public static int LANG_10006 = 10006;
    public static int LANG_10007 = 10007;
    public static int LANG_10008 = 10008;
    public static int LANG_10009 = 10009;
    public static int LANG_10010 = 10010;
    public static int LANG_10011 = 10011;
    public static int LANG_10012 = 10012;
    public static int LANG_10013 = 10013;
    public static int LANG_10014 = 10014;
    public static int LANG_10015 = 10015;
    public static int LANG_10016 = 10016;
    public static int LANG_10017 = 10017;
    public static int LANG_10018 = 10018;
    public static int LANG_10019 = 10019;
    public static int LANG_10020 = 10020;
    public static int LANG_10021 = 10021;
    public static int LANG_10022 = 10022;
    public static int LANG_10023 = 10023;
    public static int LANG_10024 = 10024;
    public static int LANG_10025 = 10025;
    public static int LANG_10026 = 10026;
    public static int LANG_10027 = 10027;
    public static int LANG_10028 = 10028;
    public static int LANG_10029 = 10029;
    public static int LANG_10030 = 10030;
    public static int LANG_10031 = 10031;
    public static int LANG_10032 = 10032;
    public static int LANG_10033 = 10033;
    public static int LANG_10034 = 10034;
    public static int LANG_10035 = 10035;
    public static int LANG_10036 = 10036;
    public static int LANG_10037 = 10037;
    public static int LANG_10038 = 10038;
    public static int LANG_10039 = 10039;
    public static int LANG_10040 = 10040;
    public static int LANG_10041 = 10041;
    public static int LANG_10042 = 10042;
    public static int LANG_10043 = 10043;
    public static int LANG_10044 = 10044;
    public static int LANG_10045 = 10045;
    public static int LANG_10046 = 10046;
    public static int LANG_10047 = 10047;
    public static int LANG_10048 = 10048;
    public static int LANG_10049 = 10049;
    public static int LANG_10050 = 10050;
    public static int LANG_10051 = 10051;
    public static int LANG_10052 = 10052;
    public static int LANG_10053 = 10053;
    public static int LANG_10054 = 10054;
    public static int LANG_10055 = 10055;
    public static int LANG_10056 = 10056;
    public static int LANG_10057 = 10057;
    public static int LANG_10058 = 10058;
    public static int LANG_10059 = 10059;
    public static int LANG_10060 = 10060;
    public static int LANG_10061 = 10061;
    public static int LANG_10062 = 10062;
    public static int LANG_10063 = 10063;
    public static int LANG_10064 = 10064;
    public static int LANG_10065 = 10065;
    public static int LANG_10066 = 10066;
    public static int LANG_10067 = 10067;
    public static int LANG_10068 = 10068;
    public static int LANG_10069 = 10069;
    public static int LANG_10070 = 10070;
    public static int LANG_10071 = 10071;
    public static int LANG_10072 = 10072;
    public static int LANG_10073 = 10073;
    public static int LANG_10074 = 10074;
    public static int LANG_10075 = 10075;
    public static int LANG_10076 = 10076;
    public static int LANG_10077 = 10077;
    public static int LANG_10078 = 10078;
    public static int LANG_10079 = 10079;
    public static int LANG_10080 = 10080;
    public static int LANG_10081 = 10081;
    public static int LANG_10082 = 10082;
    public static int LANG_10083 = 10083;
    public static int LANG_10084 = 10084;
    public static int LANG_10085 = 10085;
    public static int LANG_10086 = 10086;
    public static int LANG_10087 = 10087;
    public static int LANG_10088 = 10088;
    public static int LANG_10089 = 10089;
    public static int LANG_10090 = 10090;
    public static int LANG_10091 = 10091;
    public static int LANG_10092 = 10092;
    public static int LANG_10093 = 10093;
    public static int LANG_10094 = 10094;
    public static int LANG_10095 = 10095;
    public static int LANG_10096 = 10096;
    public static int LANG_10097 = 10097;
    public static int LANG_10098 = 10098;
    public static int LANG_10099 = 10099;
    public static int LANG_10100 = 10100;
    public static int LANG_10101 = 10101;
    public static int LANG_10102 = 10102;
    public static int LANG_10103 = 10103;
    public static int LANG_10104 = 10104;
    public static int LANG_10105 = 10105;
    public static int LANG_10106 = 10106;
    public static int LANG_10107 = 10107;
    public static int LANG_10108 = 10108;
    public static int LANG_10109 = 10109;
    public static int LANG_10110 = 10110;
    public static int LANG_10111 = 10111;
    public static int LANG_10112 = 10112;
    public static int LANG_10113 = 10113;
    public static int LANG_10114 = 10114;
    public static int LANG_10115 = 10115;
    public static int LANG_10116 = 10116;
    public static int LANG_10117 = 10117;
    public static int LANG_10118 = 10118;
    public static int LANG_10119 = 10119;
    public static int LANG_10120 = 10120;
    public static int LANG_10121 = 10121;
    public static int LANG_10122 = 10122;
    public static int LANG_10123 = 10123;
    public static int LANG_10124 = 10124;
    public static int LANG_10125 = 10125;
    public static int LANG_10126 = 10126;
    public static int LANG_10127 = 10127;
    public static int LANG_10128 = 10128;
    public static int LANG_10129 = 10129;
    public static int LANG_10130 = 10130;
    public static int LANG_10131 = 10131;
    public static int LANG_10132 = 10132;
    public static int LANG_10133 = 10133;
    public static int LANG_10134 = 10134;
    public static int LANG_10135 = 10135;
    public static int LANG_10136 = 10136;
    public static int LANG_10137 = 10137;
    public static int LANG_10138 = 10138;
    public static int LANG_10139 = 10139;
    public static int LANG_10140 = 10140;
    public static int LANG_10141 = 10141;
    public static int LANG_10142 = 10142;
    public static int LANG_10143 = 10143;
    public static int LANG_10144 = 10144;
    public static int LANG_10145 = 10145;
    public static int LANG_10146 = 10146;
    public static int LANG_10147 = 10147;
    public static int LANG_10148 = 10148;
    public static int LANG_10149 = 10149;
    public static int LANG_10150 = 10150;
    public static int LANG_10151 = 10151;
    public static int LANG_10152 = 10152;
    public static int LANG_10153 = 10153;
    public static int LANG_10154 = 10154;
    public static int LANG_10155 = 10155;
    public static int LANG_10156 = 10156;
    public static int LANG_10157 = 10157;
    public static int LANG_10158 = 10158;
    public static int LANG_10159 = 10159;
    public static int LANG_10160 = 10160;
    public static int LANG_10161 = 10161;
    public static int LANG_10162 = 10162;
    public static int LANG_10163 = 10163;
    public static int LANG_10164 = 10164;
    public static int LANG_10165 = 10165;
    public static int LANG_10166 = 10166;
    public static int LANG_10167 = 10167;
    public static int LANG_10168 = 10168;
    public static int LANG_10169 = 10169;
    public static int LANG_10170 = 10170;
    public static int LANG_10171 = 10171;
    public static int LANG_10172 = 10172;
    public static int LANG_10173 = 10173;
    public static int LANG_10174 = 10174;
    public static int LANG_10175 = 10175;
    public static int LANG_10176 = 10176;
    public static int LANG_10177 = 10177;
    public static int LANG_10178 = 10178;
    public static int LANG_10179 = 10179;
    /// <summary>
    /// 10180 has no field; the block jumps from 10179 to 10181.
    /// </summary>
    public static int LANG_10181 = 10181;
    public static int LANG_10182 = 10182;
    public static int LANG_10183 = 10183;
    public static int LANG_10184 = 10184;
    public static int LANG_10185 = 10185;
    public static int LANG_10186 = 10186;
    public static int LANG_10187 = 10187;
    public static int LANG_10188 = 10188;
    public static int LANG_10189 = 10189;
    public static int LANG_10190 = 10190;
    public static int LANG_10191 = 10191;
    public static int LANG_10192 = 10192;
    /// <summary>
    /// The run steps from 10192 to 10194 here; 10193 is declared a few lines further down.
    /// </summary>
    public static int LANG_10194 = 10194;
    public static int LANG_10195 = 10195;
    public static int LANG_10196 = 10196;
    public static int LANG_10197 = 10197;
    public static int LANG_10198 = 10198;
    public static int LANG_10199 = 10199;
    public static int LANG_10200 = 10200;
    public static int LANG_10201 = 10201;
    public static int LANG_10202 = 10202;
    /// <summary>
    /// Declared out of numeric order, after LANG_10202. Every initializer in this class is a
    /// constant literal that depends on no other field, so the textual order in which C# runs
    /// static initializers leaves all values unchanged.
    /// </summary>
    public static int LANG_10193 = 10193;
    /// <summary>
    /// The 20000-range fields are sparse and not ascending (20248 comes before 20045). Only these
    /// nine values in that range have names.
    /// </summary>
    public static int LANG_20248 = 20248;
    public static int LANG_20045 = 20045;
    public static int LANG_20050 = 20050;
    public static int LANG_20527 = 20527;
    public static int LANG_20550 = 20550;
    public static int LANG_20555 = 20555;
    public static int LANG_20556 = 20556;
    public static int LANG_20557 = 20557;
    public static int LANG_20558 = 20558;
    /// <summary>
    /// The last block holds five consecutive ids, 40000 to 40004.
    /// </summary>
    public static int LANG_40000 = 40000;
    public static int LANG_40001 = 40001;
    public static int LANG_40002 = 40002;
    public static int LANG_40003 = 40003;
    public static int LANG_40004 = 40004;

    /// <summary>
    /// Twelve month abbreviations at indexes 0 to 11. EnMonth maps a 1-based month onto this array
    /// by subtracting one. The array is private and only read here, so editing an entry changes
    /// what EnMonth returns for that month everywhere.
    /// </summary>
    private static string[] enMonthStr = new string[] { "Jan.", "Feb.", "Mar.", "Apr.", "May.", "Jun.", "Jul.", "Aug.", "Sept.", "Oct.", "Nov.", "Dec." };
    /// <summary>
    /// Thirty-one English ordinals at indexes 0 to 30, so position date - 1 holds the suffixed form
    /// of date. For example, index 0 is "1st", index 20 is "21st" and index 22 is "23rd". The table
    /// covers the longest month but knows nothing of month lengths, so EnDate returns "31st" for 31
    /// whatever the month.
    /// </summary>
    private static string[] enDayStr = new string[] { "1st", "2nd", "3rd", "4th", "5th", "6th", "7th", "8th", "9th", "10th", "11th", "12th", "13th", "14th", "15th", "16th", "17th", "18th", "19th", "20th", "21st", "22nd", "23rd", "24th", "25th", "26th", "27th", "28th", "29th", "30th", "31st" };

    /// <summary>
    /// Calls ClientLanguageData.Instance.GetLanguage on every get and stores nothing, so each read
    /// reflects whatever that call returns at that moment.
    /// </summary>
    public static string Day
    {
        get { return ClientLanguageData.Instance.GetLanguage(LANG_38); }
    }

    /// <summary>
    /// Same pattern as Day with LANG_39. The id is read from the static field at each get, so the
    /// field's current value decides which entry is fetched.
    /// </summary>
    public static string Hour
    {
        get { return ClientLanguageData.Instance.GetLanguage(LANG_39); }
    }

    /// <summary>
    /// Fetches with LANG_40 the same way, and any reassignment of that field is picked up on the
    /// next read.
    /// </summary>
    public static string Min
    {
        get { return ClientLanguageData.Instance.GetLanguage(LANG_40); }
    }

    /// <summary>
    /// Fetches with LANG_41 through the same call as the others. Like them it adds no padding,
    /// unlike the En strings below, which carry a space on each side.
    /// </summary>
    public static string Sec
    {
        get { return ClientLanguageData.Instance.GetLanguage(LANG_41); }
    }

    /// <summary>
    /// Fetches with LANG_69. Unlike EnMonth it takes no month number and returns a single label.
    /// </summary>
    public static string Month
    {
        get { return ClientLanguageData.Instance.GetLanguage(LANG_69); }
    }

    /// <summary>
    /// Fetches with LANG_70, a different id from the LANG_38 used by Day, so the two properties can
    /// return different text.
    /// </summary>
    public static string Ri
    {
        get { return ClientLanguageData.Instance.GetLanguage(LANG_70); }
    }

    /// <summary>
    /// Returns a literal with a space before and after the letter, so numbers can be joined on both
    /// sides without extra separators. For example, 2 + EnDay + 5 + EnHour gives "2 D 5 H ",
    /// trailing space included.
    /// </summary>
    public static string EnDay
    {
        get { return " D "; }
    }

    /// <summary>
    /// Fixed text with no lookup, so it stays the same whatever ClientLanguageData holds.
    /// </summary>
    public static string EnHour
    {
        get { return " H "; }
    }

    /// <summary>
    /// Same spacing as EnDay; for example, 7 + EnMin gives "7 M ".
    /// </summary>
    public static string EnMin
    {
        get { return " M "; }
    }

    /// <summary>
    /// Like the other En labels it returns a literal, so it works even before
    /// ClientLanguageData.Instance is set up.
    /// </summary>
    public static string EnSec
    {
        get { return " S "; }
    }

    /// <summary>
    /// Takes a 1-based month, 1 to 12, and returns its English abbreviation from enMonthStr.
    /// </summary>
    public static string EnMonth(int month)
    {
        // Shifts to a 0-based index: month 9 reads enMonthStr[8], "Sept.". Nothing clamps the
        // input, so month 0 gives index -1 and month 13 gives index 12, and both throw
        // IndexOutOfRangeException.
        return enMonthStr[month - 1];
    }

    /// <summary>
    /// Takes a 1-based day of the month, 1 to 31, and returns its English ordinal.
    /// </summary>
    public static string EnDate(int date)
    {
        // Date 2 reads enDayStr[1], "2nd". Date 0 or 32 falls outside the 31-entry array and
        // throws IndexOutOfRangeException.
        return enDayStr[date - 1];
    }
}
