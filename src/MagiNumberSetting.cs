using UnityEngine;

/// <summary>
/// The game's number table; every rule reads its values here.
/// </summary>
public static class MagiNumberSetting {
    public static int AutoTimer = 60; // ボーナスの長さ（秒）
    public static int AutoRebootTime = 3600; // ボーナス再使用までの秒数
    public static int UpdateTime = 1; // 魔力回復の間隔（秒）
    public static float EmergenceRate = 10; // 結晶の出現率（％）
    public static int CrystalRespawnTime = 600; // 結晶出現の最短間隔（秒）
    public static float BNRebootTime = 30; // タップ後にバナーを隠す秒数
    public static string CrystalPath = "Monsters/crystal";

    /// <summary>
    /// EXP from level L to L + 1 at [L - 1]: L + 1. Entry 100 is read for a level-100 draw.
    /// </summary>
    public static float[] LevelUpEx = Table(i => i + 2);

    /// <summary>
    /// Price of monster n at [n - 1], in % of power.
    /// </summary>
    public static float[] TradeRate = Table(i => 50);

    static readonly string[] Names = {
        "スライム", "コボルト", "ゴブリン", "ピクシー", "インプ", "マンドラ", "ケットシー", "ウィスプ", "バット", "スケルトン",
        "ノーム", "ドワーフ", "ハーピー", "コカトリス", "リザード", "オーク", "トレント", "グール", "ウンディーネ", "シルフ",
        "サラマンダー", "ミノタウロス", "ケンタウロス", "ガーゴイル", "キマイラ", "バジリスク", "ワーウルフ", "ヴァンパイア", "ラミア", "セイレーン",
        "ユニコーン", "グリフォン", "ペガサス", "マンティコア", "ヒッポグリフ", "ゴーレム", "リッチ", "デュラハン", "バンシー", "レイス",
        "ナーガ", "ジン", "イフリート", "ケルピー", "トロール", "オーガ", "サイクロプス", "ヒドラ", "ワイバーン", "ドレイク",
        "スフィンクス", "ケルベロス", "オルトロス", "フェニックス", "サンダーバード", "ロック", "カラドリウス", "アルラウネ", "ドリアード", "ニンフ",
        "クラーケン", "リヴァイアサン", "ベヒモス", "ジズ", "タラスク", "ヨルムンガンド", "フェンリル", "スレイプニル", "ガルム", "ニーズヘッグ",
        "アークデーモン", "ベリアル", "バアル", "アスタロト", "アモン", "マルバス", "バルバトス", "パイモン", "ベレト", "プルソン",
        "アガレス", "ウァサゴ", "ガミジン", "ブエル", "グシオン", "シトリー", "レラジェ", "エリゴス", "ゼパル", "ボティス",
        "アンドラス", "フォカロル", "ウェパル", "サブナック", "シャックス", "ヴィネ", "ビフロンス", "セーレ", "ダンタリオン", "アスモデウス",
    };

    static float[] Table(System.Func<int, float> value) {
        float[] table = new float[100];
        for (int i = 0; i < table.Length; i++) {
            table[i] = value(i);
        }
        return table;
    }

    /// <summary>
    /// 魔力貯蔵の上限（％）
    /// </summary>
    public static float UpdatePointLimit() {
        return 200;
    }

    /// <summary>
    /// Power per UpdateTime step: 100% in six hours.
    /// </summary>
    public static float UpdatePoint() {
        return 100f * UpdateTime / 21600;
    }

    public static float FirstPoint() {
        return 100;
    }

    /// <summary>
    /// Power spent and EXP given by one tap.
    /// </summary>
    public static float InjectionPoint() {
        return 1;
    }

    /// <summary>
    /// Level in three digits, e.g. 12 gives "Monsters/monster012".
    /// </summary>
    public static string MonstersPath(int level) {
        return "Monsters/monster" + level.ToString("000");
    }

    /// <summary>
    /// One effect per 20 levels, 0 to 4.
    /// </summary>
    public static int MonsterEF(int level) {
        return (level - 1) / 20;
    }

    /// <summary>
    /// Power paid for a discarded monster.
    /// </summary>
    public static float MonstorToPoint(int level) {
        return level - 1;
    }

    public static string MonstorName(int n) {
        return Names[n - 1];
    }

    /// <summary>
    /// Magic shown for a tap: ten times more every ten levels, e.g. level 21 shows "100".
    /// </summary>
    public static string InjectionViewNumber(int level) {
        return string.Format("{0:#,0}", InjectionPoint() * Mathf.Pow(10, (level - 1) / 10));
    }
}
