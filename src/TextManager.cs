// 会話表示の種別（TYPE_LABEL.Talk = キャラ 1 の会話）
public class TextManager {
	public enum TYPE_LABEL { Talk = 1 }
}

// 会話キャラ番号
public enum TALK_ENUM { TALK_MainProto = 0, TALK_Light1 = 1 }

// 部屋番号（NGUI_Toolbar_B.StageState 0..12）
public enum TOOLB_ENUM { TB_BOOKROOM = 10, TB_1CORRIDOR = 4 }

// 会話ラベルの文字サイズ（REGULAR が通常）
public enum FONT_SIZE { FONT_SMALL = 12, FONT_REGULAR = 16 }
