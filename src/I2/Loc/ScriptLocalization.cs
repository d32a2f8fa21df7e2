/*
 * Gives code read-only string properties for localization terms, so callers can write
 * ScriptLocalization.Bom instead of passing a term string by hand. Each property getter calls Get
 * with a string literal equal to its own name. Get passes that term, with fixed right-to-left and
 * parameter options, to LocalizationManager.GetTranslation. The class stores nothing, so every
 * read does a fresh lookup and the text follows the language active at that moment. Properties are
 * ordered by ordinal comparison of their names, not by meaning or by the numeric value of a
 * suffix.
 */
namespace I2.Loc
{
	using UnityEngine;
	
	/// <summary>
	/// Has no fields, so there is no setup, reset or call order to keep within this class. Any
	/// property may be read at any time and simply calls Get.
	/// </summary>
	public static class ScriptLocalization
	{
		/// <summary>
		/// Passes every argument unchanged and in the same order to
		/// LocalizationManager.GetTranslation, so the defaults here are the only options the
		/// property getters ever use. With FixForRTL true, maxLineLengthForRTL 0, ignoreRTLnumbers
		/// true, applyParameters false, localParametersRoot null and overrideLanguage null, a
		/// getter requests the term in the current language with no parameter substitution. Code
		/// that needs another language or parameter filling must call Get directly with the term
		/// string.
		/// </summary>
		public static string Get (string Term, bool FixForRTL = true, int maxLineLengthForRTL=0, bool ignoreRTLnumbers=true, bool applyParameters = false, GameObject localParametersRoot = null, string overrideLanguage = null )
		{
			// The arguments are positional. Swapping the two bool arguments, or the two nullable
			// reference ones, would still compile but change how the text is returned.
			return LocalizationManager.GetTranslation(Term, FixForRTL, maxLineLengthForRTL, ignoreRTLnumbers, applyParameters, localParametersRoot, overrideLanguage  );
		}

		/// <summary>
		/// Each getter writes the term twice: once as the property name and once as the string
		/// literal. Only the literal reaches the lookup. Renaming the property alone breaks callers
		/// but fetches the same text, and editing the literal alone silently fetches a different
		/// term.
		/// </summary>
		public static string AAAA
		{
				get
				{
						// Every read calls Get again and nothing is cached. A caller that keeps
						// the returned string will not see a later language change until it reads
						// the property again.
						return Get ("AAAA");
				}
		}

		public static string Aihientai
		{
				get
				{
						return Get ("Aihientai");
				}
		}

		public static string BH
		{
				get
				{
						return Get ("BH");
				}
		}

		/// <summary>
		/// Ban sorts before Ban1 because a name that is a prefix of a longer one comes first in
		/// ordinal order. The two are separate terms with separate translations.
		/// </summary>
		public static string Ban
		{
				get
				{
						return Get ("Ban");
				}
		}

		public static string Ban1
		{
				get
				{
						return Get ("Ban1");
				}
		}

		public static string Banbikichkhoibang
		{
				get
				{
						return Get ("Banbikichkhoibang");
				}
		}

		public static string Bancandangnhaplai
		{
				get
				{
						return Get ("Bancandangnhaplai");
				}
		}

		public static string Banchacchanbannguyenlieu
		{
				get
				{
						return Get ("Banchacchanbannguyenlieu");
				}
		}

		public static string Banchacchanmuanguyenlieu
		{
				get
				{
						return Get ("Banchacchanmuanguyenlieu");
				}
		}

		public static string Banchatquanhanh
		{
				get
				{
						return Get ("Banchatquanhanh");
				}
		}

		public static string Banchuachonbomnangcap
		{
				get
				{
						return Get ("Banchuachonbomnangcap");
				}
		}

		public static string Banchuachonbomtinhluyen
		{
				get
				{
						return Get ("Banchuachonbomtinhluyen");
				}
		}

		public static string Banchuachonguyenlieunangcap
		{
				get
				{
						return Get ("Banchuachonguyenlieunangcap");
				}
		}

		public static string Banchuachonnhanvat
		{
				get
				{
						return Get ("Banchuachonnhanvat");
				}
		}

		public static string Banchuadu14tuoi
		{
				get
				{
						return Get ("Banchuadu14tuoi");
				}
		}

		public static string Banchuaduocvaoainay
		{
				get
				{
						return Get ("Banchuaduocvaoainay");
				}
		}

		public static string Banchuamoduocainay
		{
				get
				{
						return Get ("Banchuamoduocainay");
				}
		}

		public static string Banchuanhapkhauhieubang
		{
				get
				{
						return Get ("Banchuanhapkhauhieubang");
				}
		}

		public static string Banchuanhapmaquatang
		{
				get
				{
						return Get ("Banchuanhapmaquatang");
				}
		}

		public static string Banchuanhapsoluong
		{
				get
				{
						return Get ("Banchuanhapsoluong");
				}
		}

		public static string Banchuanhaptenbang
		{
				get
				{
						return Get ("Banchuanhaptenbang");
				}
		}

		public static string Banchuanhaptentimkiem
		{
				get
				{
						return Get ("Banchuanhaptentimkiem");
				}
		}

		public static string Banchuanhapthongtintimkiem
		{
				get
				{
						return Get ("Banchuanhapthongtintimkiem");
				}
		}

		public static string Banchuathamgiaclan
		{
				get
				{
						return Get ("Banchuathamgiaclan");
				}
		}

		public static string Bancocapnhat
		{
				get
				{
						return Get ("Bancocapnhat");
				}
		}

		public static string Bancodongychuyencap
		{
				get
				{
						return Get ("Bancodongychuyencap");
				}
		}

		public static string Bancodongydung
		{
				get
				{
						return Get ("Bancodongydung");
				}
		}

		public static string Bancomuonhoisinhkhong
		{
				get
				{
						return Get ("Bancomuonhoisinhkhong");
				}
		}

		public static string Bancomuonmuakimcuong
		{
				get
				{
						return Get ("Bancomuonmuakimcuong");
				}
		}

		public static string Bancomuonmuathemtheluc
		{
				get
				{
						return Get ("Bancomuonmuathemtheluc");
				}
		}

		public static string Bancomuonmuathemvang
		{
				get
				{
						return Get ("Bancomuonmuathemvang");
				}
		}

		public static string Bancon
		{
				get
				{
						return Get ("Bancon");
				}
		}

		public static string Bandabikichkhoibang
		{
				get
				{
						return Get ("Bandabikichkhoibang");
				}
		}

		public static string Bandahuyhetban
		{
				get
				{
						return Get ("Bandahuyhetban");
				}
		}

		public static string Bandakethonvoi
		{
				get
				{
						return Get ("Bandakethonvoi");
				}
		}

		public static string Bandangnhapvaogamedenhanthelucmienphi
		{
				get
				{
						return Get ("Bandangnhapvaogamedenhanthelucmienphi");
				}
		}

		public static string Bandanhanphanthuong
		{
				get
				{
						return Get ("Bandanhanphanthuong");
				}
		}

		public static string Bandasohuupetmoi
		{
				get
				{
						return Get ("Bandasohuupetmoi");
				}
		}

		public static string Bandasohuutrangphucmoi
		{
				get
				{
						return Get ("Bandasohuutrangphucmoi");
				}
		}

		public static string Bandaxuonghang
		{
				get
				{
						return Get ("Bandaxuonghang");
				}
		}

		public static string Bandongyketbanvoi
		{
				get
				{
						return Get ("Bandongyketbanvoi");
				}
		}

		public static string BandungtaikhoanchoingayHaychuyentaikhoandangky
		{
				get
				{
						return Get ("BandungtaikhoanchoingayHaychuyentaikhoandangky");
				}
		}

		public static string Banduocgianhapbang
		{
				get
				{
						return Get ("Banduocgianhapbang");
				}
		}

		/// <summary>
		/// Bang comes after Banduocgianhapbang, not before it, because the fourth characters differ
		/// as 'd' against 'g' and 'd' sorts lower.
		/// </summary>
		public static string Bang
		{
				get
				{
						return Get ("Bang");
				}
		}

		public static string Bangchu
		{
				get
				{
						return Get ("Bangchu");
				}
		}

		public static string Bangdieukhiennhanvat
		{
				get
				{
						return Get ("Bangdieukhiennhanvat");
				}
		}

		public static string Bangpho
		{
				get
				{
						return Get ("Bangpho");
				}
		}

		public static string BanhetluotBanmuonmuathem
		{
				get
				{
						return Get ("BanhetluotBanmuonmuathem");
				}
		}

		public static string Bankhongcophukien
		{
				get
				{
						return Get ("Bankhongcophukien");
				}
		}

		public static string Bankhongcophukiennao
		{
				get
				{
						return Get ("Bankhongcophukiennao");
				}
		}

		public static string Bankhongcoquyensuatenbang
		{
				get
				{
						return Get ("Bankhongcoquyensuatenbang");
				}
		}

		public static string Bankhongcoquyensuuthongtin
		{
				get
				{
						return Get ("Bankhongcoquyensuuthongtin");
				}
		}

		/// <summary>
		/// BankhongduAtomic sorts ahead of Bankhongdubom because the capital 'A' (65) is lower than
		/// the lowercase 'b' (98) at the position where they first differ. Case inside a name
		/// affects the order.
		/// </summary>
		public static string BankhongduAtomic
		{
				get
				{
						return Get ("BankhongduAtomic");
				}
		}

		public static string Bankhongdubom
		{
				get
				{
						return Get ("Bankhongdubom");
				}
		}

		public static string Bankhongdubomdecanquet
		{
				get
				{
						return Get ("Bankhongdubomdecanquet");
				}
		}

		public static string Bankhongdukimcuong
		{
				get
				{
						return Get ("Bankhongdukimcuong");
				}
		}

		public static string Bankhongdukimcuonglapbang
		{
				get
				{
						return Get ("Bankhongdukimcuonglapbang");
				}
		}

		public static string Bankhongdukphukien
		{
				get
				{
						return Get ("Bankhongdukphukien");
				}
		}

		public static string BankhongdunangluongdethamhiemHaymuathemnangluong
		{
				get
				{
						return Get ("BankhongdunangluongdethamhiemHaymuathemnangluong");
				}
		}

		public static string Bankhongdungocdemua
		{
				get
				{
						return Get ("Bankhongdungocdemua");
				}
		}

		public static string Bankhongduthechuyencap
		{
				get
				{
						return Get ("Bankhongduthechuyencap");
				}
		}

		public static string BankhongduthelucthamhiemHaymuathemtheluc
		{
				get
				{
						return Get ("BankhongduthelucthamhiemHaymuathemtheluc");
				}
		}

		public static string Bankhongduvang
		{
				get
				{
						return Get ("Bankhongduvang");
				}
		}

		public static string Bankhongduvangnangcap
		{
				get
				{
						return Get ("Bankhongduvangnangcap");
				}
		}

		public static string Bankhongphaichuphong
		{
				get
				{
						return Get ("Bankhongphaichuphong");
				}
		}

		public static string Banlaukhongvaogame
		{
				get
				{
						return Get ("Banlaukhongvaogame");
				}
		}

		public static string Banlidivoi
		{
				get
				{
						return Get ("Banlidivoi");
				}
		}

		public static string Banmuonchoingay
		{
				get
				{
						return Get ("Banmuonchoingay");
				}
		}

		public static string Banmuonduoi
		{
				get
				{
						return Get ("Banmuonduoi");
				}
		}

		public static string Banmuonhuynangcapdiabay
		{
				get
				{
						return Get ("Banmuonhuynangcapdiabay");
				}
		}

		public static string Banmuonhuynangcapthucung
		{
				get
				{
						return Get ("Banmuonhuynangcapthucung");
				}
		}

		public static string Banmuonkich
		{
				get
				{
						return Get ("Banmuonkich");
				}
		}

		public static string Banmuonlyhonvoi
		{
				get
				{
						return Get ("Banmuonlyhonvoi");
				}
		}

		public static string Banmuonmuaavatarnay
		{
				get
				{
						return Get ("Banmuonmuaavatarnay");
				}
		}

		public static string Banmuonmualuot
		{
				get
				{
						return Get ("Banmuonmualuot");
				}
		}

		public static string Banmuonmuathemngoc
		{
				get
				{
						return Get ("Banmuonmuathemngoc");
				}
		}

		public static string Banmuonroibang
		{
				get
				{
						return Get ("Banmuonroibang");
				}
		}

		public static string Banmuonthaydoiavatar
		{
				get
				{
						return Get ("Banmuonthaydoiavatar");
				}
		}

		public static string Bannhanloicauhon
		{
				get
				{
						return Get ("Bannhanloicauhon");
				}
		}

		public static string Bannhapkitulaso
		{
				get
				{
						return Get ("Bannhapkitulaso");
				}
		}

		public static string Banthanhcong
		{
				get
				{
						return Get ("Banthanhcong");
				}
		}

		public static string Batdau
		{
				get
				{
						return Get ("Batdau");
				}
		}

		public static string Binhcuuhoa
		{
				get
				{
						return Get ("Binhcuuhoa");
				}
		}

		public static string Bom
		{
				get
				{
						return Get ("Bom");
				}
		}

		public static string Bomchuasohuu
		{
				get
				{
						return Get ("Bomchuasohuu");
				}
		}

		public static string Bomdatcaptoida
		{
				get
				{
						return Get ("Bomdatcaptoida");
				}
		}

		public static string Boss
		{
				get
				{
						return Get ("Boss");
				}
		}

		public static string Bossthegioi
		{
				get
				{
						return Get ("Bossthegioi");
				}
		}

		public static string Cacvitrichuyendoikhongdetrong
		{
				get
				{
						return Get ("Cacvitrichuyendoikhongdetrong");
				}
		}

		public static string Caidatcapnhat
		{
				get
				{
						return Get ("Caidatcapnhat");
				}
		}

		/// <summary>
		/// CapViptoida precedes Capdo because 'V' (86) is lower than 'd' (100) at the fourth
		/// character. Inner capitals push a name ahead of its all-lowercase neighbours.
		/// </summary>
		public static string CapViptoida
		{
				get
				{
						return Get ("CapViptoida");
				}
		}

		public static string Capdo
		{
				get
				{
						return Get ("Capdo");
				}
		}

		/// <summary>
		/// Capdo1 follows Capdo for the same prefix rule as Ban and Ban1, and it is looked up as
		/// its own distinct term.
		/// </summary>
		public static string Capdo1
		{
				get
				{
						return Get ("Capdo1");
				}
		}

		public static string Capdomax
		{
				get
				{
						return Get ("Capdomax");
				}
		}

		public static string Caphientai
		{
				get
				{
						return Get ("Caphientai");
				}
		}

		public static string Capnhatphienban
		{
				get
				{
						return Get ("Capnhatphienban");
				}
		}

		public static string Cay
		{
				get
				{
						return Get ("Cay");
				}
		}

		public static string Chapnhan
		{
				get
				{
						return Get ("Chapnhan");
				}
		}

		public static string Chatdoc
		{
				get
				{
						return Get ("Chatdoc");
				}
		}

		public static string ChetaovatphamOk
		{
				get
				{
						return Get ("ChetaovatphamOk");
				}
		}

		public static string Chitrathuongmotlan
		{
				get
				{
						return Get ("Chitrathuongmotlan");
				}
		}

		public static string Choden
		{
				get
				{
						return Get ("Choden");
				}
		}

		public static string Choitiep
		{
				get
				{
						return Get ("Choitiep");
				}
		}

		public static string Chonthucungratran
		{
				get
				{
						return Get ("Chonthucungratran");
				}
		}

		public static string Chotatcathucung
		{
				get
				{
						return Get ("Chotatcathucung");
				}
		}

		public static string Chothucung
		{
				get
				{
						return Get ("Chothucung");
				}
		}

		public static string Chuachonmaychu
		{
				get
				{
						return Get ("Chuachonmaychu");
				}
		}

		public static string Chuacohang
		{
				get
				{
						return Get ("Chuacohang");
				}
		}

		public static string Chuacomota
		{
				get
				{
						return Get ("Chuacomota");
				}
		}

		public static string Chuanhapdayduthongtin
		{
				get
				{
						return Get ("Chuanhapdayduthongtin");
				}
		}

		public static string Chuathamgia
		{
				get
				{
						return Get ("Chuathamgia");
				}
		}

		public static string Chuathamhiem
		{
				get
				{
						return Get ("Chuathamhiem");
				}
		}

		public static string Chuyencapbom
		{
				get
				{
						return Get ("Chuyencapbom");
				}
		}

		public static string Chuyencapphukien
		{
				get
				{
						return Get ("Chuyencapphukien");
				}
		}

		public static string Chuyendoi
		{
				get
				{
						return Get ("Chuyendoi");
				}
		}

		public static string Clanchien
		{
				get
				{
						return Get ("Clanchien");
				}
		}

		public static string Cmtnguoigiamho
		{
				get
				{
						return Get ("Cmtnguoigiamho");
				}
		}

		public static string Coloiketnoitrandanh
		{
				get
				{
						return Get ("Coloiketnoitrandanh");
				}
		}

		public static string Cong
		{
				get
				{
						return Get ("Cong");
				}
		}

		public static string Conguoidangnhaptaikhoancuaban
		{
				get
				{
						return Get ("Conguoidangnhaptaikhoancuaban");
				}
		}

		public static string Cothedanhboss
		{
				get
				{
						return Get ("Cothedanhboss");
				}
		}

		public static string Cuahangkhongbanvatphamnay
		{
				get
				{
						return Get ("Cuahangkhongbanvatphamnay");
				}
		}

		public static string Cup
		{
				get
				{
						return Get ("Cup");
				}
		}

		public static string Dabom
		{
				get
				{
						return Get ("Dabom");
				}
		}

		public static string Dacophienban
		{
				get
				{
						return Get ("Dacophienban");
				}
		}

		public static string Dadanh
		{
				get
				{
						return Get ("Dadanh");
				}
		}

		public static string Dadongyketban
		{
				get
				{
						return Get ("Dadongyketban");
				}
		}

		public static string Daguiloimoiketban
		{
				get
				{
						return Get ("Daguiloimoiketban");
				}
		}

		public static string Daguiquathanhcong
		{
				get
				{
						return Get ("Daguiquathanhcong");
				}
		}

		public static string DahetluotdanhhomnayBancomuonmuathemluot
		{
				get
				{
						return Get ("DahetluotdanhhomnayBancomuonmuathemluot");
				}
		}

		public static string Dahoanthanh
		{
				get
				{
						return Get ("Dahoanthanh");
				}
		}

		public static string Daluuthongtin
		{
				get
				{
						return Get ("Daluuthongtin");
				}
		}

		public static string Dangdoidulieu
		{
				get
				{
						return Get ("Dangdoidulieu");
				}
		}

		public static string Danggianen
		{
				get
				{
						return Get ("Danggianen");
				}
		}

		public static string Dangky
		{
				get
				{
						return Get ("Dangky");
				}
		}

		public static string Dangmo
		{
				get
				{
						return Get ("Dangmo");
				}
		}

		public static string Dangnhap
		{
				get
				{
						return Get ("Dangnhap");
				}
		}

		public static string Dangreset
		{
				get
				{
						return Get ("Dangreset");
				}
		}

		public static string Dangtai
		{
				get
				{
						return Get ("Dangtai");
				}
		}

		public static string Dangtructuyen
		{
				get
				{
						return Get ("Dangtructuyen");
				}
		}

		public static string Danhan
		{
				get
				{
						return Get ("Danhan");
				}
		}

		public static string Danhhieu
		{
				get
				{
						return Get ("Danhhieu");
				}
		}

		public static string Danhhieuchuusohuu
		{
				get
				{
						return Get ("Danhhieuchuusohuu");
				}
		}

		public static string Dat
		{
				get
				{
						return Get ("Dat");
				}
		}

		public static string Datbom
		{
				get
				{
						return Get ("Datbom");
				}
		}

		public static string Datuchoikethonvoiban
		{
				get
				{
						return Get ("Datuchoikethonvoiban");
				}
		}

		public static string Dautruong
		{
				get
				{
						return Get ("Dautruong");
				}
		}

		public static string Delammoicuanhang
		{
				get
				{
						return Get ("Delammoicuanhang");
				}
		}

		public static string Demua
		{
				get
				{
						return Get ("Demua");
				}
		}

		public static string Den
		{
				get
				{
						return Get ("Den");
				}
		}

		public static string Diabaychuasohuu
		{
				get
				{
						return Get ("Diabaychuasohuu");
				}
		}

		public static string Diabaykhongthenangcap
		{
				get
				{
						return Get ("Diabaykhongthenangcap");
				}
		}

		public static string Dichuyenlen
		{
				get
				{
						return Get ("Dichuyenlen");
				}
		}

		public static string Dichuyenphai
		{
				get
				{
						return Get ("Dichuyenphai");
				}
		}

		public static string Dichuyentrai
		{
				get
				{
						return Get ("Dichuyentrai");
				}
		}

		public static string Dichuyenxuong
		{
				get
				{
						return Get ("Dichuyenxuong");
				}
		}

		public static string Diemcapdoi
		{
				get
				{
						return Get ("Diemcapdoi");
				}
		}

		public static string Diemnua
		{
				get
				{
						return Get ("Diemnua");
				}
		}

		public static string Diemthanmatdat
		{
				get
				{
						return Get ("Diemthanmatdat");
				}
		}

		public static string Diemthanthien
		{
				get
				{
						return Get ("Diemthanthien");
				}
		}

		public static string Dienbien
		{
				get
				{
						return Get ("Dienbien");
				}
		}

		public static string Dienthoainguoigiamho
		{
				get
				{
						return Get ("Dienthoainguoigiamho");
				}
		}

		public static string Disan
		{
				get
				{
						return Get ("Disan");
				}
		}

		public static string Dodai
		{
				get
				{
						return Get ("Dodai");
				}
		}

		public static string Doi
		{
				get
				{
						return Get ("Doi");
				}
		}

		public static string Doitenthanhcong
		{
				get
				{
						return Get ("Doitenthanhcong");
				}
		}

		public static string DoitenthanhcongTenhientai
		{
				get
				{
						return Get ("DoitenthanhcongTenhientai");
				}
		}

		public static string Dong
		{
				get
				{
						return Get ("Dong");
				}
		}

		public static string Dongy
		{
				get
				{
						return Get ("Dongy");
				}
		}

		public static string Du16nguoidautruong
		{
				get
				{
						return Get ("Du16nguoidautruong");
				}
		}

		public static string DulieudangxulyChochut
		{
				get
				{
						return Get ("DulieudangxulyChochut");
				}
		}

		public static string Dunghet
		{
				get
				{
						return Get ("Dunghet");
				}
		}

		public static string Dungnangcapdiabay
		{
				get
				{
						return Get ("Dungnangcapdiabay");
				}
		}

		public static string Dungphammemgianlan
		{
				get
				{
						return Get ("Dungphammemgianlan");
				}
		}

		/// <summary>
		/// The Event_ names share one prefix, so they sit together. They follow the D names only
		/// because 'E' comes after 'D'. Each passes its full name, underscore included, as the
		/// term.
		/// </summary>
		public static string Event_Discovery
		{
				get
				{
						return Get ("Event_Discovery");
				}
		}

		public static string Event_Famous
		{
				get
				{
						return Get ("Event_Famous");
				}
		}

		public static string Event_FreeEnergy
		{
				get
				{
						return Get ("Event_FreeEnergy");
				}
		}

		public static string Event_Glory
		{
				get
				{
						return Get ("Event_Glory");
				}
		}

		public static string Event_Invincible
		{
				get
				{
						return Get ("Event_Invincible");
				}
		}

		public static string Event_LevelUp
		{
				get
				{
						return Get ("Event_LevelUp");
				}
		}

		public static string Event_SuperLevel
		{
				get
				{
						return Get ("Event_SuperLevel");
				}
		}

		public static string Ghobo
		{
				get
				{
						return Get ("Ghobo");
				}
		}

		public static string Gianhantheluc
		{
				get
				{
						return Get ("Gianhantheluc");
				}
		}

		public static string Giaydechattiep
		{
				get
				{
						return Get ("Giaydechattiep");
				}
		}

		public static string Gio
		{
				get
				{
						return Get ("Gio");
				}
		}

		public static string Gioihanbanbe
		{
				get
				{
						return Get ("Gioihanbanbe");
				}
		}

		public static string Giotruoc
		{
				get
				{
						return Get ("Giotruoc");
				}
		}

		public static string Hang
		{
				get
				{
						return Get ("Hang");
				}
		}

		public static string Hanghientai
		{
				get
				{
						return Get ("Hanghientai");
				}
		}

		public static string Haychonphukiennangcap
		{
				get
				{
						return Get ("Haychonphukiennangcap");
				}
		}

		public static string Haydoi
		{
				get
				{
						return Get ("Haydoi");
				}
		}

		public static string He
		{
				get
				{
						return Get ("He");
				}
		}

		public static string Hientaikhongcosukiennao
		{
				get
				{
						return Get ("Hientaikhongcosukiennao");
				}
		}

		public static string Hoanthanh
		{
				get
				{
						return Get ("Hoanthanh");
				}
		}

		public static string Hoichieu
		{
				get
				{
						return Get ("Hoichieu");
				}
		}

		public static string Hon1thangtruoc
		{
				get
				{
						return Get ("Hon1thangtruoc");
				}
		}

		public static string Huanchuong
		{
				get
				{
						return Get ("Huanchuong");
				}
		}

		public static string Huychuong
		{
				get
				{
						return Get ("Huychuong");
				}
		}

		public static string Huychuongxephang
		{
				get
				{
						return Get ("Huychuongxephang");
				}
		}

		public static string Huyhieu
		{
				get
				{
						return Get ("Huyhieu");
				}
		}

		public static string Huyhieuboss
		{
				get
				{
						return Get ("Huyhieuboss");
				}
		}

		public static string Ketqua
		{
				get
				{
						return Get ("Ketqua");
				}
		}

		public static string Ketthucmuasau
		{
				get
				{
						return Get ("Ketthucmuasau");
				}
		}

		public static string Khoangsan
		{
				get
				{
						return Get ("Khoangsan");
				}
		}

		public static string Khoiphong
		{
				get
				{
						return Get ("Khoiphong");
				}
		}

		public static string Khongcomota
		{
				get
				{
						return Get ("Khongcomota");
				}
		}

		public static string Khongdumanhghep
		{
				get
				{
						return Get ("Khongdumanhghep");
				}
		}

		public static string Khonggioihanluotdanh
		{
				get
				{
						return Get ("Khonggioihanluotdanh");
				}
		}

		public static string Khongketnoidenmaychu
		{
				get
				{
						return Get ("Khongketnoidenmaychu");
				}
		}

		public static string KhongketnoitrandanhDangnhaplai
		{
				get
				{
						return Get ("KhongketnoitrandanhDangnhaplai");
				}
		}

		public static string KhonglayduocdanhsachIAP
		{
				get
				{
						return Get ("KhonglayduocdanhsachIAP");
				}
		}

		public static string KhongnhandulieuThulaisau
		{
				get
				{
						return Get ("KhongnhandulieuThulaisau");
				}
		}

		public static string KhongtheketnoimangVuilongketnoilai
		{
				get
				{
						return Get ("KhongtheketnoimangVuilongketnoilai");
				}
		}

		public static string Khongtheketnoimaychu
		{
				get
				{
						return Get ("Khongtheketnoimaychu");
				}
		}

		public static string KhongthelaydanhsachIPA
		{
				get
				{
						return Get ("KhongthelaydanhsachIPA");
				}
		}

		public static string KhongtimthaydoithuHaythulai
		{
				get
				{
						return Get ("KhongtimthaydoithuHaythulai");
				}
		}

		public static string Kimcuong
		{
				get
				{
						return Get ("Kimcuong");
				}
		}

		public static string Kimcuongkhong
		{
				get
				{
						return Get ("Kimcuongkhong");
				}
		}

		public static string Kinhnghiem
		{
				get
				{
						return Get ("Kinhnghiem");
				}
		}

		public static string Kinhnghiem1
		{
				get
				{
						return Get ("Kinhnghiem1");
				}
		}

		public static string Kynang
		{
				get
				{
						return Get ("Kynang");
				}
		}

		public static string Kynangnhanvat
		{
				get
				{
						return Get ("Kynangnhanvat");
				}
		}

		public static string Kynangthucung
		{
				get
				{
						return Get ("Kynangthucung");
				}
		}

		public static string Lan
		{
				get
				{
						return Get ("Lan");
				}
		}

		public static string Lienketfbthanhcong
		{
				get
				{
						return Get ("Lienketfbthanhcong");
				}
		}

		public static string Loai
		{
				get
				{
						return Get ("Loai");
				}
		}

		public static string Loidulieuthulaisau
		{
				get
				{
						return Get ("Loidulieuthulaisau");
				}
		}

		public static string Loikhitai
		{
				get
				{
						return Get ("Loikhitai");
				}
		}

		public static string Loimoiketbanduocguitoi
		{
				get
				{
						return Get ("Loimoiketbanduocguitoi");
				}
		}

		public static string Lua
		{
				get
				{
						return Get ("Lua");
				}
		}

		public static string Manhghep
		{
				get
				{
						return Get ("Manhghep");
				}
		}

		public static string Manhthucung
		{
				get
				{
						return Get ("Manhthucung");
				}
		}

		public static string Manhtrangphuc
		{
				get
				{
						return Get ("Manhtrangphuc");
				}
		}

		public static string Matkhaudaitu4den25
		{
				get
				{
						return Get ("Matkhaudaitu4den25");
				}
		}

		public static string Matkhaukhongcokitudacbiet
		{
				get
				{
						return Get ("Matkhaukhongcokitudacbiet");
				}
		}

		public static string Matkhaunhaplaikhongkhop
		{
				get
				{
						return Get ("Matkhaunhaplaikhongkhop");
				}
		}

		public static string Mau
		{
				get
				{
						return Get ("Mau");
				}
		}

		public static string Mauvacongthucung
		{
				get
				{
						return Get ("Mauvacongthucung");
				}
		}

		public static string Mienphi
		{
				get
				{
						return Get ("Mienphi");
				}
		}

		public static string Moibanbe
		{
				get
				{
						return Get ("Moibanbe");
				}
		}

		public static string Moibanbesau
		{
				get
				{
						return Get ("Moibanbesau");
				}
		}

		public static string Moicap
		{
				get
				{
						return Get ("Moicap");
				}
		}

		public static string Moicothekethon
		{
				get
				{
						return Get ("Moicothekethon");
				}
		}

		public static string Moithamgiabanghoi
		{
				get
				{
						return Get ("Moithamgiabanghoi");
				}
		}

		public static string Moithamgiatrandau
		{
				get
				{
						return Get ("Moithamgiatrandau");
				}
		}

		public static string Mua
		{
				get
				{
						return Get ("Mua");
				}
		}

		public static string Mua1
		{
				get
				{
						return Get ("Mua1");
				}
		}

		public static string Muathanhcong
		{
				get
				{
						return Get ("Muathanhcong");
				}
		}

		public static string Muathem
		{
				get
				{
						return Get ("Muathem");
				}
		}

		public static string Nangcaothucungthanhcong
		{
				get
				{
						return Get ("Nangcaothucungthanhcong");
				}
		}

		public static string Nangcap
		{
				get
				{
						return Get ("Nangcap");
				}
		}

		public static string Nangcapdiabaythanhcong
		{
				get
				{
						return Get ("Nangcapdiabaythanhcong");
				}
		}

		public static string Nangcaplensao
		{
				get
				{
						return Get ("Nangcaplensao");
				}
		}

		public static string Nangcapsao
		{
				get
				{
						return Get ("Nangcapsao");
				}
		}

		public static string Nangcapthanhcong
		{
				get
				{
						return Get ("Nangcapthanhcong");
				}
		}

		public static string Nangcapthanhconglevel
		{
				get
				{
						return Get ("Nangcapthanhconglevel");
				}
		}

		public static string Nangcapthatbai
		{
				get
				{
						return Get ("Nangcapthatbai");
				}
		}

		public static string Nangcaptrangphuclencapdo
		{
				get
				{
						return Get ("Nangcaptrangphuclencapdo");
				}
		}

		public static string Nangcaptrangphucthatbai
		{
				get
				{
						return Get ("Nangcaptrangphucthatbai");
				}
		}

		public static string Napthem
		{
				get
				{
						return Get ("Napthem");
				}
		}

		public static string Naykhong
		{
				get
				{
						return Get ("Naykhong");
				}
		}

		public static string Nembom
		{
				get
				{
						return Get ("Nembom");
				}
		}

		public static string Ngay
		{
				get
				{
						return Get ("Ngay");
				}
		}

		public static string NgaycapCMTnguoigiamho
		{
				get
				{
						return Get ("NgaycapCMTnguoigiamho");
				}
		}

		public static string Ngaysinhkhonghople
		{
				get
				{
						return Get ("Ngaysinhkhonghople");
				}
		}

		public static string Ngaysinhnguoigiamho
		{
				get
				{
						return Get ("Ngaysinhnguoigiamho");
				}
		}

		public static string Ngaysinhtheodinhdang
		{
				get
				{
						return Get ("Ngaysinhtheodinhdang");
				}
		}

		public static string Ngaytruoc
		{
				get
				{
						return Get ("Ngaytruoc");
				}
		}

		public static string Ngontudakich
		{
				get
				{
						return Get ("Ngontudakich");
				}
		}

		public static string Nguoi
		{
				get
				{
						return Get ("Nguoi");
				}
		}

		public static string Nguoichoibitrungdoc
		{
				get
				{
						return Get ("Nguoichoibitrungdoc");
				}
		}

		public static string Nguon
		{
				get
				{
						return Get ("Nguon");
				}
		}

		public static string Nguyenlieukhongcunghe
		{
				get
				{
						return Get ("Nguyenlieukhongcunghe");
				}
		}

		public static string Nguyenlieutinhchebom
		{
				get
				{
						return Get ("Nguyenlieutinhchebom");
				}
		}

		public static string Nhacnho
		{
				get
				{
						return Get ("Nhacnho");
				}
		}

		public static string Nhan
		{
				get
				{
						return Get ("Nhan");
				}
		}

		public static string Nhanloicauhon
		{
				get
				{
						return Get ("Nhanloicauhon");
				}
		}

		public static string Nhanthelucmienphi
		{
				get
				{
						return Get ("Nhanthelucmienphi");
				}
		}

		public static string Nhanvaocuoimua
		{
				get
				{
						return Get ("Nhanvaocuoimua");
				}
		}

		public static string Nhanvat
		{
				get
				{
						return Get ("Nhanvat");
				}
		}

		public static string Nhanvatchuasohuu
		{
				get
				{
						return Get ("Nhanvatchuasohuu");
				}
		}

		public static string Nhanvatsohuu
		{
				get
				{
						return Get ("Nhanvatsohuu");
				}
		}

		public static string NhapIDtimkiem
		{
				get
				{
						return Get ("NhapIDtimkiem");
				}
		}

		public static string Nhapmatkhaukhongchinhxac
		{
				get
				{
						return Get ("Nhapmatkhaukhongchinhxac");
				}
		}

		public static string Nhaptentimkiem
		{
				get
				{
						return Get ("Nhaptentimkiem");
				}
		}

		public static string NoicapCMTnguoigiamho
		{
				get
				{
						return Get ("NoicapCMTnguoigiamho");
				}
		}

		public static string Notehuybanbe
		{
				get
				{
						return Get ("Notehuybanbe");
				}
		}

		public static string Nuoc
		{
				get
				{
						return Get ("Nuoc");
				}
		}

		public static string Nutdatbom
		{
				get
				{
						return Get ("Nutdatbom");
				}
		}

		public static string Phanquaduoctang
		{
				get
				{
						return Get ("Phanquaduoctang");
				}
		}

		public static string Phanthuongchuanhan
		{
				get
				{
						return Get ("Phanthuongchuanhan");
				}
		}

		public static string Phukien
		{
				get
				{
						return Get ("Phukien");
				}
		}

		public static string Phukiendangtrongquatrinhnangcap
		{
				get
				{
						return Get ("Phukiendangtrongquatrinhnangcap");
				}
		}

		public static string Phukiendatcaptoida
		{
				get
				{
						return Get ("Phukiendatcaptoida");
				}
		}

		public static string Phut
		{
				get
				{
						return Get ("Phut");
				}
		}

		public static string Phuttruoc
		{
				get
				{
						return Get ("Phuttruoc");
				}
		}

		public static string Quatang
		{
				get
				{
						return Get ("Quatang");
				}
		}

		public static string Rakhoibang
		{
				get
				{
						return Get ("Rakhoibang");
				}
		}

		public static string Resetsau
		{
				get
				{
						return Get ("Resetsau");
				}
		}

		public static string Ruongbaukimcuong
		{
				get
				{
						return Get ("Ruongbaukimcuong");
				}
		}

		public static string Ruongbauvang
		{
				get
				{
						return Get ("Ruongbauvang");
				}
		}

		public static string Sang
		{
				get
				{
						return Get ("Sang");
				}
		}

		public static string Sansang
		{
				get
				{
						return Get ("Sansang");
				}
		}

		public static string Sao
		{
				get
				{
						return Get ("Sao");
				}
		}

		public static string Saohientai
		{
				get
				{
						return Get ("Saohientai");
				}
		}

		public static string Satthuongchatdocgayra
		{
				get
				{
						return Get ("Satthuongchatdocgayra");
				}
		}

		public static string Seconds
		{
				get
				{
						return Get ("Seconds");
				}
		}

		public static string Set
		{
				get
				{
						return Get ("Set");
				}
		}

		public static string Slotdaanghoatdong
		{
				get
				{
						return Get ("Slotdaanghoatdong");
				}
		}

		public static string Sobom
		{
				get
				{
						return Get ("Sobom");
				}
		}

		public static string Sohuubomdexemthongtin
		{
				get
				{
						return Get ("Sohuubomdexemthongtin");
				}
		}

		public static string Sohuunhanvatdexemthongtin
		{
				get
				{
						return Get ("Sohuunhanvatdexemthongtin");
				}
		}

		public static string Sohuuthucungdexemthongtin
		{
				get
				{
						return Get ("Sohuuthucungdexemthongtin");
				}
		}

		public static string Solanbandomaohiem
		{
				get
				{
						return Get ("Solanbandomaohiem");
				}
		}

		public static string Solandanhboss
		{
				get
				{
						return Get ("Solandanhboss");
				}
		}

		public static string Solanmuatheluc
		{
				get
				{
						return Get ("Solanmuatheluc");
				}
		}

		public static string Solanmuavang
		{
				get
				{
						return Get ("Solanmuavang");
				}
		}

		public static string Solansanvang
		{
				get
				{
						return Get ("Solansanvang");
				}
		}

		public static string Solantinhthach
		{
				get
				{
						return Get ("Solantinhthach");
				}
		}

		public static string Solomode
		{
				get
				{
						return Get ("Solomode");
				}
		}

		public static string Soluong
		{
				get
				{
						return Get ("Soluong");
				}
		}

		public static string Soluongmanhghep
		{
				get
				{
						return Get ("Soluongmanhghep");
				}
		}

		public static string Soluotdanhcon
		{
				get
				{
						return Get ("Soluotdanhcon");
				}
		}

		public static string Somanhghep
		{
				get
				{
						return Get ("Somanhghep");
				}
		}

		public static string Sotranthang
		{
				get
				{
						return Get ("Sotranthang");
				}
		}

		public static string Sp
		{
				get
				{
						return Get ("Sp");
				}
		}

		public static string Sudung
		{
				get
				{
						return Get ("Sudung");
				}
		}

		public static string Sudungx
		{
				get
				{
						return Get ("Sudungx");
				}
		}

		/// <summary>
		/// Numeric suffixes sort as text, so the order runs Symbol_des_key_1, 10, 11 through 16,
		/// then 2 through 9. When adding key 17, place it after 16 and before 2 to keep the order.
		/// </summary>
		public static string Symbol_des_key_1
		{
				get
				{
						return Get ("Symbol_des_key_1");
				}
		}

		public static string Symbol_des_key_10
		{
				get
				{
						return Get ("Symbol_des_key_10");
				}
		}

		public static string Symbol_des_key_11
		{
				get
				{
						return Get ("Symbol_des_key_11");
				}
		}

		public static string Symbol_des_key_12
		{
				get
				{
						return Get ("Symbol_des_key_12");
				}
		}

		public static string Symbol_des_key_13
		{
				get
				{
						return Get ("Symbol_des_key_13");
				}
		}

		public static string Symbol_des_key_14
		{
				get
				{
						return Get ("Symbol_des_key_14");
				}
		}

		public static string Symbol_des_key_15
		{
				get
				{
						return Get ("Symbol_des_key_15");
				}
		}

		public static string Symbol_des_key_16
		{
				get
				{
						return Get ("Symbol_des_key_16");
				}
		}

		public static string Symbol_des_key_2
		{
				get
				{
						return Get ("Symbol_des_key_2");
				}
		}

		public static string Symbol_des_key_3
		{
				get
				{
						return Get ("Symbol_des_key_3");
				}
		}

		public static string Symbol_des_key_4
		{
				get
				{
						return Get ("Symbol_des_key_4");
				}
		}

		public static string Symbol_des_key_5
		{
				get
				{
						return Get ("Symbol_des_key_5");
				}
		}

		public static string Symbol_des_key_6
		{
				get
				{
						return Get ("Symbol_des_key_6");
				}
		}

		public static string Symbol_des_key_7
		{
				get
				{
						return Get ("Symbol_des_key_7");
				}
		}

		public static string Symbol_des_key_8
		{
				get
				{
						return Get ("Symbol_des_key_8");
				}
		}

		public static string Symbol_des_key_9
		{
				get
				{
						return Get ("Symbol_des_key_9");
				}
		}

		/// <summary>
		/// The Symbol_name_key series follows the whole Symbol_des_key series because 'd' sorts
		/// before 'n'. Both series use the same numbers 1 to 16, so each des accessor has a name
		/// accessor with the same suffix.
		/// </summary>
		public static string Symbol_name_key_1
		{
				get
				{
						return Get ("Symbol_name_key_1");
				}
		}

		public static string Symbol_name_key_10
		{
				get
				{
						return Get ("Symbol_name_key_10");
				}
		}

		public static string Symbol_name_key_11
		{
				get
				{
						return Get ("Symbol_name_key_11");
				}
		}

		public static string Symbol_name_key_12
		{
				get
				{
						return Get ("Symbol_name_key_12");
				}
		}

		public static string Symbol_name_key_13
		{
				get
				{
						return Get ("Symbol_name_key_13");
				}
		}

		public static string Symbol_name_key_14
		{
				get
				{
						return Get ("Symbol_name_key_14");
				}
		}

		public static string Symbol_name_key_15
		{
				get
				{
						return Get ("Symbol_name_key_15");
				}
		}

		public static string Symbol_name_key_16
		{
				get
				{
						return Get ("Symbol_name_key_16");
				}
		}

		public static string Symbol_name_key_2
		{
				get
				{
						return Get ("Symbol_name_key_2");
				}
		}

		public static string Symbol_name_key_3
		{
				get
				{
						return Get ("Symbol_name_key_3");
				}
		}

		public static string Symbol_name_key_4
		{
				get
				{
						return Get ("Symbol_name_key_4");
				}
		}

		public static string Symbol_name_key_5
		{
				get
				{
						return Get ("Symbol_name_key_5");
				}
		}

		public static string Symbol_name_key_6
		{
				get
				{
						return Get ("Symbol_name_key_6");
				}
		}

		public static string Symbol_name_key_7
		{
				get
				{
						return Get ("Symbol_name_key_7");
				}
		}

		public static string Symbol_name_key_8
		{
				get
				{
						return Get ("Symbol_name_key_8");
				}
		}

		public static string Symbol_name_key_9
		{
				get
				{
						return Get ("Symbol_name_key_9");
				}
		}

		/// <summary>
		/// TG sorts before Tancong because the uppercase 'G' (71) is lower than the lowercase 'a'
		/// (97) at the second character.
		/// </summary>
		public static string TG
		{
				get
				{
						return Get ("TG");
				}
		}

		public static string Tancong
		{
				get
				{
						return Get ("Tancong");
				}
		}

		public static string Tang
		{
				get
				{
						return Get ("Tang");
				}
		}

		public static string Tangquathanhcong
		{
				get
				{
						return Get ("Tangquathanhcong");
				}
		}

		public static string Tangthem
		{
				get
				{
						return Get ("Tangthem");
				}
		}

		public static string Tatca
		{
				get
				{
						return Get ("Tatca");
				}
		}

		public static string Tatcaquyenloi
		{
				get
				{
						return Get ("Tatcaquyenloi");
				}
		}

		public static string Ten
		{
				get
				{
						return Get ("Ten");
				}
		}

		public static string Tendangnhapchuvaso
		{
				get
				{
						return Get ("Tendangnhapchuvaso");
				}
		}

		public static string Tendangnhapdaitu4den25
		{
				get
				{
						return Get ("Tendangnhapdaitu4den25");
				}
		}

		public static string Tendaydunguoigiamho
		{
				get
				{
						return Get ("Tendaydunguoigiamho");
				}
		}

		public static string Tenhientai
		{
				get
				{
						return Get ("Tenhientai");
				}
		}

		public static string Tenkhongphuhop
		{
				get
				{
						return Get ("Tenkhongphuhop");
				}
		}

		public static string Tennhanvatkhongdetrong
		{
				get
				{
						return Get ("Tennhanvatkhongdetrong");
				}
		}

		public static string Thanhcong
		{
				get
				{
						return Get ("Thanhcong");
				}
		}

		public static string Thanhly
		{
				get
				{
						return Get ("Thanhly");
				}
		}

		public static string Thanhvien
		{
				get
				{
						return Get ("Thanhvien");
				}
		}

		public static string Thaythe
		{
				get
				{
						return Get ("Thaythe");
				}
		}

		public static string Thechuyencap
		{
				get
				{
						return Get ("Thechuyencap");
				}
		}

		public static string Theluc
		{
				get
				{
						return Get ("Theluc");
				}
		}

		public static string Thelucdaday
		{
				get
				{
						return Get ("Thelucdaday");
				}
		}

		public static string ThelucdadayHayvaothamhiem
		{
				get
				{
						return Get ("ThelucdadayHayvaothamhiem");
				}
		}

		public static string Thietlapcachdichuyen
		{
				get
				{
						return Get ("Thietlapcachdichuyen");
				}
		}

		public static string Thoat
		{
				get
				{
						return Get ("Thoat");
				}
		}

		public static string Thoitrang
		{
				get
				{
						return Get ("Thoitrang");
				}
		}

		public static string Thongbaoloi
		{
				get
				{
						return Get ("Thongbaoloi");
				}
		}

		public static string Thucanchothucung
		{
				get
				{
						return Get ("Thucanchothucung");
				}
		}

		public static string Thucpham
		{
				get
				{
						return Get ("Thucpham");
				}
		}

		public static string Thucung
		{
				get
				{
						return Get ("Thucung");
				}
		}

		public static string Thucungchuasohuu
		{
				get
				{
						return Get ("Thucungchuasohuu");
				}
		}

		public static string Thucungdadatcapmax
		{
				get
				{
						return Get ("Thucungdadatcapmax");
				}
		}

		public static string Thucunghoanchinh
		{
				get
				{
						return Get ("Thucunghoanchinh");
				}
		}

		public static string Thulai
		{
				get
				{
						return Get ("Thulai");
				}
		}

		public static string Thuong
		{
				get
				{
						return Get ("Thuong");
				}
		}

		public static string Thuongai
		{
				get
				{
						return Get ("Thuongai");
				}
		}

		public static string Thuongcap
		{
				get
				{
						return Get ("Thuongcap");
				}
		}

		public static string Thuonghang
		{
				get
				{
						return Get ("Thuonghang");
				}
		}

		public static string Thuongmoc
		{
				get
				{
						return Get ("Thuongmoc");
				}
		}

		public static string Tiente
		{
				get
				{
						return Get ("Tiente");
				}
		}

		public static string Tienthangduocnhanvoisotientcuoc
		{
				get
				{
						return Get ("Tienthangduocnhanvoisotientcuoc");
				}
		}

		public static string TientrinhchuyencapdangxulyBanhaydoi
		{
				get
				{
						return Get ("TientrinhchuyencapdangxulyBanhaydoi");
				}
		}

		public static string TientrinhdoimatkhaudangxulyBanhaydoi
		{
				get
				{
						return Get ("TientrinhdoimatkhaudangxulyBanhaydoi");
				}
		}

		public static string TientrinhdoitenduocxulyBanhaydoi
		{
				get
				{
						return Get ("TientrinhdoitenduocxulyBanhaydoi");
				}
		}

		public static string TientrinhlienketdangxulyBanhaydoi
		{
				get
				{
						return Get ("TientrinhlienketdangxulyBanhaydoi");
				}
		}

		public static string Tietkiem
		{
				get
				{
						return Get ("Tietkiem");
				}
		}

		public static string Tinhthach
		{
				get
				{
						return Get ("Tinhthach");
				}
		}

		public static string TinhthachTitle
		{
				get
				{
						return Get ("TinhthachTitle");
				}
		}

		/// <summary>
		/// Tip_Benefit_VIP10 precedes Tip_Benefit_VIP4 because the comparison stops at '1' against
		/// '4'. Suffixes 4, 6, 8 and 10 therefore appear as 10, 4, 6, 8.
		/// </summary>
		public static string Tip_Benefit_VIP10
		{
				get
				{
						return Get ("Tip_Benefit_VIP10");
				}
		}

		public static string Tip_Benefit_VIP4
		{
				get
				{
						return Get ("Tip_Benefit_VIP4");
				}
		}

		public static string Tip_Benefit_VIP6
		{
				get
				{
						return Get ("Tip_Benefit_VIP6");
				}
		}

		public static string Tip_Benefit_VIP8
		{
				get
				{
						return Get ("Tip_Benefit_VIP8");
				}
		}

		/// <summary>
		/// The Title_ group comes after the Tip_ group because, after the common "Ti", 'p' sorts
		/// before 't'.
		/// </summary>
		public static string Title_Hoatdong
		{
				get
				{
						return Get ("Title_Hoatdong");
				}
		}

		public static string Title_Luyentap
		{
				get
				{
						return Get ("Title_Luyentap");
				}
		}

		public static string Title_Thamhiem
		{
				get
				{
						return Get ("Title_Thamhiem");
				}
		}

		public static string Title_Trangphuc
		{
				get
				{
						return Get ("Title_Trangphuc");
				}
		}

		public static string Title_Xephang
		{
				get
				{
						return Get ("Title_Xephang");
				}
		}

		public static string Toaanconglydanhanbaocaocuaban
		{
				get
				{
						return Get ("Toaanconglydanhanbaocaocuaban");
				}
		}

		public static string Toanbophukienduoclap
		{
				get
				{
						return Get ("Toanbophukienduoclap");
				}
		}

		/// <summary>
		/// Toast_FullSlot and Toast_ItemUsed follow Toanbophukienduoclap because "Toan" and "Toas"
		/// differ at 'n' against 's'.
		/// </summary>
		public static string Toast_FullSlot
		{
				get
				{
						return Get ("Toast_FullSlot");
				}
		}

		public static string Toast_ItemUsed
		{
				get
				{
						return Get ("Toast_ItemUsed");
				}
		}

		public static string Tocdo
		{
				get
				{
						return Get ("Tocdo");
				}
		}

		public static string Toida
		{
				get
				{
						return Get ("Toida");
				}
		}

		public static string Tran
		{
				get
				{
						return Get ("Tran");
				}
		}

		public static string Trangbithucung
		{
				get
				{
						return Get ("Trangbithucung");
				}
		}

		public static string Trangphucchuasohuu
		{
				get
				{
						return Get ("Trangphucchuasohuu");
				}
		}

		public static string Trangphucdadatcapmax
		{
				get
				{
						return Get ("Trangphucdadatcapmax");
				}
		}

		public static string Trangphuchoanchinh
		{
				get
				{
						return Get ("Trangphuchoanchinh");
				}
		}

		public static string Tranhcup
		{
				get
				{
						return Get ("Tranhcup");
				}
		}

		public static string Tranthanghientai
		{
				get
				{
						return Get ("Tranthanghientai");
				}
		}

		public static string Trongkhocon
		{
				get
				{
						return Get ("Trongkhocon");
				}
		}

		public static string Tructuyen
		{
				get
				{
						return Get ("Tructuyen");
				}
		}

		public static string Truonglao
		{
				get
				{
						return Get ("Truonglao");
				}
		}

		public static string Tu
		{
				get
				{
						return Get ("Tu");
				}
		}

		public static string Tuchoi
		{
				get
				{
						return Get ("Tuchoi");
				}
		}

		public static string Tylethang
		{
				get
				{
						return Get ("Tylethang");
				}
		}

		/// <summary>
		/// The Ufo_key series runs 1 to 5. These terms differ only in letter case from the
		/// lowercase ufo near the end, and they are passed as different strings.
		/// </summary>
		public static string Ufo_key_1
		{
				get
				{
						return Get ("Ufo_key_1");
				}
		}

		public static string Ufo_key_2
		{
				get
				{
						return Get ("Ufo_key_2");
				}
		}

		public static string Ufo_key_3
		{
				get
				{
						return Get ("Ufo_key_3");
				}
		}

		public static string Ufo_key_4
		{
				get
				{
						return Get ("Ufo_key_4");
				}
		}

		public static string Ufo_key_5
		{
				get
				{
						return Get ("Ufo_key_5");
				}
		}

		public static string Vang
		{
				get
				{
						return Get ("Vang");
				}
		}

		public static string Vao
		{
				get
				{
						return Get ("Vao");
				}
		}

		public static string Vaogamedemoruongbaukimcuong
		{
				get
				{
						return Get ("Vaogamedemoruongbaukimcuong");
				}
		}

		public static string Vaogamedemoruongbauvang
		{
				get
				{
						return Get ("Vaogamedemoruongbauvang");
				}
		}

		public static string Vaoruongnhanquamienphi
		{
				get
				{
						return Get ("Vaoruongnhanquamienphi");
				}
		}

		public static string Vaothamhiem
		{
				get
				{
						return Get ("Vaothamhiem");
				}
		}

		public static string Vatpham
		{
				get
				{
						return Get ("Vatpham");
				}
		}

		public static string Vatphamhethang
		{
				get
				{
						return Get ("Vatphamhethang");
				}
		}

		public static string Vatphamsudung
		{
				get
				{
						return Get ("Vatphamsudung");
				}
		}

		public static string Vatphamsudungthanhcong
		{
				get
				{
						return Get ("Vatphamsudungthanhcong");
				}
		}

		public static string Vip
		{
				get
				{
						return Get ("Vip");
				}
		}

		public static string Vongquaydangthuchien
		{
				get
				{
						return Get ("Vongquaydangthuchien");
				}
		}

		public static string Vuaxong
		{
				get
				{
						return Get ("Vuaxong");
				}
		}

		public static string Yembua
		{
				get
				{
						return Get ("Yembua");
				}
		}

		/// <summary>
		/// admin is the first all-lowercase name. Every lowercase initial (97 and up) sorts after
		/// every uppercase initial, so all names starting with a lowercase letter form a second
		/// alphabetical run from here.
		/// </summary>
		public static string admin
		{
				get
				{
						return Get ("admin");
				}
		}

		/// <summary>
		/// This series starts at 0. In text order it runs 0, 1, 10 to 19, 2, 20 to 29, then 3 to 9,
		/// so avatar_hero_key_2 appears only after avatar_hero_key_19.
		/// </summary>
		public static string avatar_hero_key_0
		{
				get
				{
						return Get ("avatar_hero_key_0");
				}
		}

		public static string avatar_hero_key_1
		{
				get
				{
						return Get ("avatar_hero_key_1");
				}
		}

		public static string avatar_hero_key_10
		{
				get
				{
						return Get ("avatar_hero_key_10");
				}
		}

		public static string avatar_hero_key_11
		{
				get
				{
						return Get ("avatar_hero_key_11");
				}
		}

		public static string avatar_hero_key_12
		{
				get
				{
						return Get ("avatar_hero_key_12");
				}
		}

		public static string avatar_hero_key_13
		{
				get
				{
						return Get ("avatar_hero_key_13");
				}
		}

		public static string avatar_hero_key_14
		{
				get
				{
						return Get ("avatar_hero_key_14");
				}
		}

		public static string avatar_hero_key_15
		{
				get
				{
						return Get ("avatar_hero_key_15");
				}
		}

		public static string avatar_hero_key_16
		{
				get
				{
						return Get ("avatar_hero_key_16");
				}
		}

		public static string avatar_hero_key_17
		{
				get
				{
						return Get ("avatar_hero_key_17");
				}
		}

		public static string avatar_hero_key_18
		{
				get
				{
						return Get ("avatar_hero_key_18");
				}
		}

		public static string avatar_hero_key_19
		{
				get
				{
						return Get ("avatar_hero_key_19");
				}
		}

		public static string avatar_hero_key_2
		{
				get
				{
						return Get ("avatar_hero_key_2");
				}
		}

		public static string avatar_hero_key_20
		{
				get
				{
						return Get ("avatar_hero_key_20");
				}
		}

		public static string avatar_hero_key_21
		{
				get
				{
						return Get ("avatar_hero_key_21");
				}
		}

		public static string avatar_hero_key_22
		{
				get
				{
						return Get ("avatar_hero_key_22");
				}
		}

		public static string avatar_hero_key_23
		{
				get
				{
						return Get ("avatar_hero_key_23");
				}
		}

		public static string avatar_hero_key_24
		{
				get
				{
						return Get ("avatar_hero_key_24");
				}
		}

		public static string avatar_hero_key_25
		{
				get
				{
						return Get ("avatar_hero_key_25");
				}
		}

		public static string avatar_hero_key_26
		{
				get
				{
						return Get ("avatar_hero_key_26");
				}
		}

		public static string avatar_hero_key_27
		{
				get
				{
						return Get ("avatar_hero_key_27");
				}
		}

		public static string avatar_hero_key_28
		{
				get
				{
						return Get ("avatar_hero_key_28");
				}
		}

		public static string avatar_hero_key_29
		{
				get
				{
						return Get ("avatar_hero_key_29");
				}
		}

		public static string avatar_hero_key_3
		{
				get
				{
						return Get ("avatar_hero_key_3");
				}
		}

		public static string avatar_hero_key_4
		{
				get
				{
						return Get ("avatar_hero_key_4");
				}
		}

		public static string avatar_hero_key_5
		{
				get
				{
						return Get ("avatar_hero_key_5");
				}
		}

		public static string avatar_hero_key_6
		{
				get
				{
						return Get ("avatar_hero_key_6");
				}
		}

		public static string avatar_hero_key_7
		{
				get
				{
						return Get ("avatar_hero_key_7");
				}
		}

		public static string avatar_hero_key_8
		{
				get
				{
						return Get ("avatar_hero_key_8");
				}
		}

		public static string avatar_hero_key_9
		{
				get
				{
						return Get ("avatar_hero_key_9");
				}
		}

		public static string banghoi
		{
				get
				{
						return Get ("banghoi");
				}
		}

		/// <summary>
		/// The boom_key series covers 1 to 60. In text order boom_key_6 is followed by boom_key_60
		/// and only then by boom_key_7, because "6" is a prefix of "60".
		/// </summary>
		public static string boom_key_1
		{
				get
				{
						return Get ("boom_key_1");
				}
		}

		public static string boom_key_10
		{
				get
				{
						return Get ("boom_key_10");
				}
		}

		public static string boom_key_11
		{
				get
				{
						return Get ("boom_key_11");
				}
		}

		public static string boom_key_12
		{
				get
				{
						return Get ("boom_key_12");
				}
		}

		public static string boom_key_13
		{
				get
				{
						return Get ("boom_key_13");
				}
		}

		public static string boom_key_14
		{
				get
				{
						return Get ("boom_key_14");
				}
		}

		public static string boom_key_15
		{
				get
				{
						return Get ("boom_key_15");
				}
		}

		public static string boom_key_16
		{
				get
				{
						return Get ("boom_key_16");
				}
		}

		public static string boom_key_17
		{
				get
				{
						return Get ("boom_key_17");
				}
		}

		public static string boom_key_18
		{
				get
				{
						return Get ("boom_key_18");
				}
		}

		public static string boom_key_19
		{
				get
				{
						return Get ("boom_key_19");
				}
		}

		public static string boom_key_2
		{
				get
				{
						return Get ("boom_key_2");
				}
		}

		public static string boom_key_20
		{
				get
				{
						return Get ("boom_key_20");
				}
		}

		public static string boom_key_21
		{
				get
				{
						return Get ("boom_key_21");
				}
		}

		public static string boom_key_22
		{
				get
				{
						return Get ("boom_key_22");
				}
		}

		public static string boom_key_23
		{
				get
				{
						return Get ("boom_key_23");
				}
		}

		public static string boom_key_24
		{
				get
				{
						return Get ("boom_key_24");
				}
		}

		public static string boom_key_25
		{
				get
				{
						return Get ("boom_key_25");
				}
		}

		public static string boom_key_26
		{
				get
				{
						return Get ("boom_key_26");
				}
		}

		public static string boom_key_27
		{
				get
				{
						return Get ("boom_key_27");
				}
		}

		public static string boom_key_28
		{
				get
				{
						return Get ("boom_key_28");
				}
		}

		public static string boom_key_29
		{
				get
				{
						return Get ("boom_key_29");
				}
		}

		public static string boom_key_3
		{
				get
				{
						return Get ("boom_key_3");
				}
		}

		public static string boom_key_30
		{
				get
				{
						return Get ("boom_key_30");
				}
		}

		public static string boom_key_31
		{
				get
				{
						return Get ("boom_key_31");
				}
		}

		public static string boom_key_32
		{
				get
				{
						return Get ("boom_key_32");
				}
		}

		public static string boom_key_33
		{
				get
				{
						return Get ("boom_key_33");
				}
		}

		public static string boom_key_34
		{
				get
				{
						return Get ("boom_key_34");
				}
		}

		public static string boom_key_35
		{
				get
				{
						return Get ("boom_key_35");
				}
		}

		public static string boom_key_36
		{
				get
				{
						return Get ("boom_key_36");
				}
		}

		public static string boom_key_37
		{
				get
				{
						return Get ("boom_key_37");
				}
		}

		public static string boom_key_38
		{
				get
				{
						return Get ("boom_key_38");
				}
		}

		public static string boom_key_39
		{
				get
				{
						return Get ("boom_key_39");
				}
		}

		public static string boom_key_4
		{
				get
				{
						return Get ("boom_key_4");
				}
		}

		public static string boom_key_40
		{
				get
				{
						return Get ("boom_key_40");
				}
		}

		public static string boom_key_41
		{
				get
				{
						return Get ("boom_key_41");
				}
		}

		public static string boom_key_42
		{
				get
				{
						return Get ("boom_key_42");
				}
		}

		public static string boom_key_43
		{
				get
				{
						return Get ("boom_key_43");
				}
		}

		public static string boom_key_44
		{
				get
				{
						return Get ("boom_key_44");
				}
		}

		public static string boom_key_45
		{
				get
				{
						return Get ("boom_key_45");
				}
		}

		public static string boom_key_46
		{
				get
				{
						return Get ("boom_key_46");
				}
		}

		public static string boom_key_47
		{
				get
				{
						return Get ("boom_key_47");
				}
		}

		public static string boom_key_48
		{
				get
				{
						return Get ("boom_key_48");
				}
		}

		public static string boom_key_49
		{
				get
				{
						return Get ("boom_key_49");
				}
		}

		public static string boom_key_5
		{
				get
				{
						return Get ("boom_key_5");
				}
		}

		public static string boom_key_50
		{
				get
				{
						return Get ("boom_key_50");
				}
		}

		public static string boom_key_51
		{
				get
				{
						return Get ("boom_key_51");
				}
		}

		public static string boom_key_52
		{
				get
				{
						return Get ("boom_key_52");
				}
		}

		public static string boom_key_53
		{
				get
				{
						return Get ("boom_key_53");
				}
		}

		public static string boom_key_54
		{
				get
				{
						return Get ("boom_key_54");
				}
		}

		public static string boom_key_55
		{
				get
				{
						return Get ("boom_key_55");
				}
		}

		public static string boom_key_56
		{
				get
				{
						return Get ("boom_key_56");
				}
		}

		public static string boom_key_57
		{
				get
				{
						return Get ("boom_key_57");
				}
		}

		public static string boom_key_58
		{
				get
				{
						return Get ("boom_key_58");
				}
		}

		public static string boom_key_59
		{
				get
				{
						return Get ("boom_key_59");
				}
		}

		public static string boom_key_6
		{
				get
				{
						return Get ("boom_key_6");
				}
		}

		public static string boom_key_60
		{
				get
				{
						return Get ("boom_key_60");
				}
		}

		public static string boom_key_7
		{
				get
				{
						return Get ("boom_key_7");
				}
		}

		public static string boom_key_8
		{
				get
				{
						return Get ("boom_key_8");
				}
		}

		public static string boom_key_9
		{
				get
				{
						return Get ("boom_key_9");
				}
		}

		/// <summary>
		/// Sorting puts the character_name_key series before the character_skill series because 'n'
		/// is lower than 's'. Within character_skill, the des keys come before the name keys.
		/// </summary>
		public static string character_name_key_1
		{
				get
				{
						return Get ("character_name_key_1");
				}
		}

		public static string character_name_key_2
		{
				get
				{
						return Get ("character_name_key_2");
				}
		}

		public static string character_name_key_3
		{
				get
				{
						return Get ("character_name_key_3");
				}
		}

		public static string character_name_key_4
		{
				get
				{
						return Get ("character_name_key_4");
				}
		}

		public static string character_name_key_5
		{
				get
				{
						return Get ("character_name_key_5");
				}
		}

		public static string character_name_key_6
		{
				get
				{
						return Get ("character_name_key_6");
				}
		}

		public static string character_name_key_7
		{
				get
				{
						return Get ("character_name_key_7");
				}
		}

		/// <summary>
		/// The character_skill_des_key and character_skill_name_key series both cover 1 to 7,
		/// matching the seven character_name_key accessors above one for one by suffix.
		/// </summary>
		public static string character_skill_des_key_1
		{
				get
				{
						return Get ("character_skill_des_key_1");
				}
		}

		public static string character_skill_des_key_2
		{
				get
				{
						return Get ("character_skill_des_key_2");
				}
		}

		public static string character_skill_des_key_3
		{
				get
				{
						return Get ("character_skill_des_key_3");
				}
		}

		public static string character_skill_des_key_4
		{
				get
				{
						return Get ("character_skill_des_key_4");
				}
		}

		public static string character_skill_des_key_5
		{
				get
				{
						return Get ("character_skill_des_key_5");
				}
		}

		public static string character_skill_des_key_6
		{
				get
				{
						return Get ("character_skill_des_key_6");
				}
		}

		public static string character_skill_des_key_7
		{
				get
				{
						return Get ("character_skill_des_key_7");
				}
		}

		public static string character_skill_name_key_1
		{
				get
				{
						return Get ("character_skill_name_key_1");
				}
		}

		public static string character_skill_name_key_2
		{
				get
				{
						return Get ("character_skill_name_key_2");
				}
		}

		public static string character_skill_name_key_3
		{
				get
				{
						return Get ("character_skill_name_key_3");
				}
		}

		public static string character_skill_name_key_4
		{
				get
				{
						return Get ("character_skill_name_key_4");
				}
		}

		public static string character_skill_name_key_5
		{
				get
				{
						return Get ("character_skill_name_key_5");
				}
		}

		public static string character_skill_name_key_6
		{
				get
				{
						return Get ("character_skill_name_key_6");
				}
		}

		public static string character_skill_name_key_7
		{
				get
				{
						return Get ("character_skill_name_key_7");
				}
		}

		public static string goiy
		{
				get
				{
						return Get ("goiy");
				}
		}

		public static string hangngay
		{
				get
				{
						return Get ("hangngay");
				}
		}

		/// <summary>
		/// Three-digit suffixes fall inside the two-digit ones. item_consume_name_key_100 to _109
		/// sit between _10 and _11, and _120 to _123 follow _12, since "10" is a prefix of "100".
		/// </summary>
		public static string item_consume_name_key_1
		{
				get
				{
						return Get ("item_consume_name_key_1");
				}
		}

		public static string item_consume_name_key_10
		{
				get
				{
						return Get ("item_consume_name_key_10");
				}
		}

		public static string item_consume_name_key_100
		{
				get
				{
						return Get ("item_consume_name_key_100");
				}
		}

		public static string item_consume_name_key_101
		{
				get
				{
						return Get ("item_consume_name_key_101");
				}
		}

		public static string item_consume_name_key_102
		{
				get
				{
						return Get ("item_consume_name_key_102");
				}
		}

		public static string item_consume_name_key_103
		{
				get
				{
						return Get ("item_consume_name_key_103");
				}
		}

		public static string item_consume_name_key_104
		{
				get
				{
						return Get ("item_consume_name_key_104");
				}
		}

		public static string item_consume_name_key_105
		{
				get
				{
						return Get ("item_consume_name_key_105");
				}
		}

		public static string item_consume_name_key_106
		{
				get
				{
						return Get ("item_consume_name_key_106");
				}
		}

		public static string item_consume_name_key_107
		{
				get
				{
						return Get ("item_consume_name_key_107");
				}
		}

		public static string item_consume_name_key_108
		{
				get
				{
						return Get ("item_consume_name_key_108");
				}
		}

		public static string item_consume_name_key_109
		{
				get
				{
						return Get ("item_consume_name_key_109");
				}
		}

		public static string item_consume_name_key_11
		{
				get
				{
						return Get ("item_consume_name_key_11");
				}
		}

		public static string item_consume_name_key_110
		{
				get
				{
						return Get ("item_consume_name_key_110");
				}
		}

		public static string item_consume_name_key_111
		{
				get
				{
						return Get ("item_consume_name_key_111");
				}
		}

		public static string item_consume_name_key_112
		{
				get
				{
						return Get ("item_consume_name_key_112");
				}
		}

		public static string item_consume_name_key_113
		{
				get
				{
						return Get ("item_consume_name_key_113");
				}
		}

		public static string item_consume_name_key_114
		{
				get
				{
						return Get ("item_consume_name_key_114");
				}
		}

		public static string item_consume_name_key_115
		{
				get
				{
						return Get ("item_consume_name_key_115");
				}
		}

		public static string item_consume_name_key_116
		{
				get
				{
						return Get ("item_consume_name_key_116");
				}
		}

		public static string item_consume_name_key_117
		{
				get
				{
						return Get ("item_consume_name_key_117");
				}
		}

		public static string item_consume_name_key_118
		{
				get
				{
						return Get ("item_consume_name_key_118");
				}
		}

		public static string item_consume_name_key_119
		{
				get
				{
						return Get ("item_consume_name_key_119");
				}
		}

		public static string item_consume_name_key_12
		{
				get
				{
						return Get ("item_consume_name_key_12");
				}
		}

		public static string item_consume_name_key_120
		{
				get
				{
						return Get ("item_consume_name_key_120");
				}
		}

		public static string item_consume_name_key_121
		{
				get
				{
						return Get ("item_consume_name_key_121");
				}
		}

		public static string item_consume_name_key_122
		{
				get
				{
						return Get ("item_consume_name_key_122");
				}
		}

		public static string item_consume_name_key_123
		{
				get
				{
						return Get ("item_consume_name_key_123");
				}
		}

		public static string item_consume_name_key_13
		{
				get
				{
						return Get ("item_consume_name_key_13");
				}
		}

		public static string item_consume_name_key_14
		{
				get
				{
						return Get ("item_consume_name_key_14");
				}
		}

		public static string item_consume_name_key_15
		{
				get
				{
						return Get ("item_consume_name_key_15");
				}
		}

		public static string item_consume_name_key_16
		{
				get
				{
						return Get ("item_consume_name_key_16");
				}
		}

		public static string item_consume_name_key_17
		{
				get
				{
						return Get ("item_consume_name_key_17");
				}
		}

		public static string item_consume_name_key_18
		{
				get
				{
						return Get ("item_consume_name_key_18");
				}
		}

		public static string item_consume_name_key_19
		{
				get
				{
						return Get ("item_consume_name_key_19");
				}
		}

		public static string item_consume_name_key_2
		{
				get
				{
						return Get ("item_consume_name_key_2");
				}
		}

		public static string item_consume_name_key_20
		{
				get
				{
						return Get ("item_consume_name_key_20");
				}
		}

		public static string item_consume_name_key_21
		{
				get
				{
						return Get ("item_consume_name_key_21");
				}
		}

		public static string item_consume_name_key_22
		{
				get
				{
						return Get ("item_consume_name_key_22");
				}
		}

		public static string item_consume_name_key_23
		{
				get
				{
						return Get ("item_consume_name_key_23");
				}
		}

		public static string item_consume_name_key_24
		{
				get
				{
						return Get ("item_consume_name_key_24");
				}
		}

		public static string item_consume_name_key_25
		{
				get
				{
						return Get ("item_consume_name_key_25");
				}
		}

		public static string item_consume_name_key_26
		{
				get
				{
						return Get ("item_consume_name_key_26");
				}
		}

		public static string item_consume_name_key_27
		{
				get
				{
						return Get ("item_consume_name_key_27");
				}
		}

		public static string item_consume_name_key_28
		{
				get
				{
						return Get ("item_consume_name_key_28");
				}
		}

		public static string item_consume_name_key_3
		{
				get
				{
						return Get ("item_consume_name_key_3");
				}
		}

		public static string item_consume_name_key_31
		{
				get
				{
						return Get ("item_consume_name_key_31");
				}
		}

		public static string item_consume_name_key_32
		{
				get
				{
						return Get ("item_consume_name_key_32");
				}
		}

		public static string item_consume_name_key_33
		{
				get
				{
						return Get ("item_consume_name_key_33");
				}
		}

		public static string item_consume_name_key_34
		{
				get
				{
						return Get ("item_consume_name_key_34");
				}
		}

		public static string item_consume_name_key_35
		{
				get
				{
						return Get ("item_consume_name_key_35");
				}
		}

		public static string item_consume_name_key_36
		{
				get
				{
						return Get ("item_consume_name_key_36");
				}
		}

		public static string item_consume_name_key_37
		{
				get
				{
						return Get ("item_consume_name_key_37");
				}
		}

		public static string item_consume_name_key_38
		{
				get
				{
						return Get ("item_consume_name_key_38");
				}
		}

		public static string item_consume_name_key_39
		{
				get
				{
						return Get ("item_consume_name_key_39");
				}
		}

		public static string item_consume_name_key_4
		{
				get
				{
						return Get ("item_consume_name_key_4");
				}
		}

		public static string item_consume_name_key_40
		{
				get
				{
						return Get ("item_consume_name_key_40");
				}
		}

		public static string item_consume_name_key_41
		{
				get
				{
						return Get ("item_consume_name_key_41");
				}
		}

		public static string item_consume_name_key_42
		{
				get
				{
						return Get ("item_consume_name_key_42");
				}
		}

		public static string item_consume_name_key_43
		{
				get
				{
						return Get ("item_consume_name_key_43");
				}
		}

		public static string item_consume_name_key_44
		{
				get
				{
						return Get ("item_consume_name_key_44");
				}
		}

		public static string item_consume_name_key_45
		{
				get
				{
						return Get ("item_consume_name_key_45");
				}
		}

		public static string item_consume_name_key_46
		{
				get
				{
						return Get ("item_consume_name_key_46");
				}
		}

		public static string item_consume_name_key_47
		{
				get
				{
						return Get ("item_consume_name_key_47");
				}
		}

		public static string item_consume_name_key_5
		{
				get
				{
						return Get ("item_consume_name_key_5");
				}
		}

		public static string item_consume_name_key_6
		{
				get
				{
						return Get ("item_consume_name_key_6");
				}
		}

		public static string item_consume_name_key_7
		{
				get
				{
						return Get ("item_consume_name_key_7");
				}
		}

		public static string item_consume_name_key_8
		{
				get
				{
						return Get ("item_consume_name_key_8");
				}
		}

		public static string item_consume_name_key_9
		{
				get
				{
						return Get ("item_consume_name_key_9");
				}
		}

		/// <summary>
		/// The item_consume_note_key series uses exactly the same suffixes as the
		/// item_consume_name_key series above, so every name accessor has a note accessor with the
		/// same number. A new item number needs one accessor in each series.
		/// </summary>
		public static string item_consume_note_key_1
		{
				get
				{
						return Get ("item_consume_note_key_1");
				}
		}

		public static string item_consume_note_key_10
		{
				get
				{
						return Get ("item_consume_note_key_10");
				}
		}

		public static string item_consume_note_key_100
		{
				get
				{
						return Get ("item_consume_note_key_100");
				}
		}

		public static string item_consume_note_key_101
		{
				get
				{
						return Get ("item_consume_note_key_101");
				}
		}

		public static string item_consume_note_key_102
		{
				get
				{
						return Get ("item_consume_note_key_102");
				}
		}

		public static string item_consume_note_key_103
		{
				get
				{
						return Get ("item_consume_note_key_103");
				}
		}

		public static string item_consume_note_key_104
		{
				get
				{
						return Get ("item_consume_note_key_104");
				}
		}

		public static string item_consume_note_key_105
		{
				get
				{
						return Get ("item_consume_note_key_105");
				}
		}

		public static string item_consume_note_key_106
		{
				get
				{
						return Get ("item_consume_note_key_106");
				}
		}

		public static string item_consume_note_key_107
		{
				get
				{
						return Get ("item_consume_note_key_107");
				}
		}

		public static string item_consume_note_key_108
		{
				get
				{
						return Get ("item_consume_note_key_108");
				}
		}

		public static string item_consume_note_key_109
		{
				get
				{
						return Get ("item_consume_note_key_109");
				}
		}

		public static string item_consume_note_key_11
		{
				get
				{
						return Get ("item_consume_note_key_11");
				}
		}

		public static string item_consume_note_key_110
		{
				get
				{
						return Get ("item_consume_note_key_110");
				}
		}

		public static string item_consume_note_key_111
		{
				get
				{
						return Get ("item_consume_note_key_111");
				}
		}

		public static string item_consume_note_key_112
		{
				get
				{
						return Get ("item_consume_note_key_112");
				}
		}

		public static string item_consume_note_key_113
		{
				get
				{
						return Get ("item_consume_note_key_113");
				}
		}

		public static string item_consume_note_key_114
		{
				get
				{
						return Get ("item_consume_note_key_114");
				}
		}

		public static string item_consume_note_key_115
		{
				get
				{
						return Get ("item_consume_note_key_115");
				}
		}

		public static string item_consume_note_key_116
		{
				get
				{
						return Get ("item_consume_note_key_116");
				}
		}

		public static string item_consume_note_key_117
		{
				get
				{
						return Get ("item_consume_note_key_117");
				}
		}

		public static string item_consume_note_key_118
		{
				get
				{
						return Get ("item_consume_note_key_118");
				}
		}

		public static string item_consume_note_key_119
		{
				get
				{
						return Get ("item_consume_note_key_119");
				}
		}

		public static string item_consume_note_key_12
		{
				get
				{
						return Get ("item_consume_note_key_12");
				}
		}

		public static string item_consume_note_key_120
		{
				get
				{
						return Get ("item_consume_note_key_120");
				}
		}

		public static string item_consume_note_key_121
		{
				get
				{
						return Get ("item_consume_note_key_121");
				}
		}

		public static string item_consume_note_key_122
		{
				get
				{
						return Get ("item_consume_note_key_122");
				}
		}

		public static string item_consume_note_key_123
		{
				get
				{
						return Get ("item_consume_note_key_123");
				}
		}

		public static string item_consume_note_key_13
		{
				get
				{
						return Get ("item_consume_note_key_13");
				}
		}

		public static string item_consume_note_key_14
		{
				get
				{
						return Get ("item_consume_note_key_14");
				}
		}

		public static string item_consume_note_key_15
		{
				get
				{
						return Get ("item_consume_note_key_15");
				}
		}

		public static string item_consume_note_key_16
		{
				get
				{
						return Get ("item_consume_note_key_16");
				}
		}

		public static string item_consume_note_key_17
		{
				get
				{
						return Get ("item_consume_note_key_17");
				}
		}

		public static string item_consume_note_key_18
		{
				get
				{
						return Get ("item_consume_note_key_18");
				}
		}

		public static string item_consume_note_key_19
		{
				get
				{
						return Get ("item_consume_note_key_19");
				}
		}

		public static string item_consume_note_key_2
		{
				get
				{
						return Get ("item_consume_note_key_2");
				}
		}

		public static string item_consume_note_key_20
		{
				get
				{
						return Get ("item_consume_note_key_20");
				}
		}

		public static string item_consume_note_key_21
		{
				get
				{
						return Get ("item_consume_note_key_21");
				}
		}

		public static string item_consume_note_key_22
		{
				get
				{
						return Get ("item_consume_note_key_22");
				}
		}

		public static string item_consume_note_key_23
		{
				get
				{
						return Get ("item_consume_note_key_23");
				}
		}

		public static string item_consume_note_key_24
		{
				get
				{
						return Get ("item_consume_note_key_24");
				}
		}

		public static string item_consume_note_key_25
		{
				get
				{
						return Get ("item_consume_note_key_25");
				}
		}

		public static string item_consume_note_key_26
		{
				get
				{
						return Get ("item_consume_note_key_26");
				}
		}

		public static string item_consume_note_key_27
		{
				get
				{
						return Get ("item_consume_note_key_27");
				}
		}

		public static string item_consume_note_key_28
		{
				get
				{
						return Get ("item_consume_note_key_28");
				}
		}

		public static string item_consume_note_key_3
		{
				get
				{
						return Get ("item_consume_note_key_3");
				}
		}

		public static string item_consume_note_key_31
		{
				get
				{
						return Get ("item_consume_note_key_31");
				}
		}

		public static string item_consume_note_key_32
		{
				get
				{
						return Get ("item_consume_note_key_32");
				}
		}

		public static string item_consume_note_key_33
		{
				get
				{
						return Get ("item_consume_note_key_33");
				}
		}

		public static string item_consume_note_key_34
		{
				get
				{
						return Get ("item_consume_note_key_34");
				}
		}

		public static string item_consume_note_key_35
		{
				get
				{
						return Get ("item_consume_note_key_35");
				}
		}

		public static string item_consume_note_key_36
		{
				get
				{
						return Get ("item_consume_note_key_36");
				}
		}

		public static string item_consume_note_key_37
		{
				get
				{
						return Get ("item_consume_note_key_37");
				}
		}

		public static string item_consume_note_key_38
		{
				get
				{
						return Get ("item_consume_note_key_38");
				}
		}

		public static string item_consume_note_key_39
		{
				get
				{
						return Get ("item_consume_note_key_39");
				}
		}

		public static string item_consume_note_key_4
		{
				get
				{
						return Get ("item_consume_note_key_4");
				}
		}

		public static string item_consume_note_key_40
		{
				get
				{
						return Get ("item_consume_note_key_40");
				}
		}

		public static string item_consume_note_key_41
		{
				get
				{
						return Get ("item_consume_note_key_41");
				}
		}

		public static string item_consume_note_key_42
		{
				get
				{
						return Get ("item_consume_note_key_42");
				}
		}

		public static string item_consume_note_key_43
		{
				get
				{
						return Get ("item_consume_note_key_43");
				}
		}

		public static string item_consume_note_key_44
		{
				get
				{
						return Get ("item_consume_note_key_44");
				}
		}

		public static string item_consume_note_key_45
		{
				get
				{
						return Get ("item_consume_note_key_45");
				}
		}

		public static string item_consume_note_key_46
		{
				get
				{
						return Get ("item_consume_note_key_46");
				}
		}

		public static string item_consume_note_key_47
		{
				get
				{
						return Get ("item_consume_note_key_47");
				}
		}

		public static string item_consume_note_key_5
		{
				get
				{
						return Get ("item_consume_note_key_5");
				}
		}

		public static string item_consume_note_key_6
		{
				get
				{
						return Get ("item_consume_note_key_6");
				}
		}

		public static string item_consume_note_key_7
		{
				get
				{
						return Get ("item_consume_note_key_7");
				}
		}

		public static string item_consume_note_key_8
		{
				get
				{
						return Get ("item_consume_note_key_8");
				}
		}

		public static string item_consume_note_key_9
		{
				get
				{
						return Get ("item_consume_note_key_9");
				}
		}

		/// <summary>
		/// The item_gadget_key series covers 1 to 20. In text order _20 comes right after _2, ahead
		/// of _3.
		/// </summary>
		public static string item_gadget_key_1
		{
				get
				{
						return Get ("item_gadget_key_1");
				}
		}

		public static string item_gadget_key_10
		{
				get
				{
						return Get ("item_gadget_key_10");
				}
		}

		public static string item_gadget_key_11
		{
				get
				{
						return Get ("item_gadget_key_11");
				}
		}

		public static string item_gadget_key_12
		{
				get
				{
						return Get ("item_gadget_key_12");
				}
		}

		public static string item_gadget_key_13
		{
				get
				{
						return Get ("item_gadget_key_13");
				}
		}

		public static string item_gadget_key_14
		{
				get
				{
						return Get ("item_gadget_key_14");
				}
		}

		public static string item_gadget_key_15
		{
				get
				{
						return Get ("item_gadget_key_15");
				}
		}

		public static string item_gadget_key_16
		{
				get
				{
						return Get ("item_gadget_key_16");
				}
		}

		public static string item_gadget_key_17
		{
				get
				{
						return Get ("item_gadget_key_17");
				}
		}

		public static string item_gadget_key_18
		{
				get
				{
						return Get ("item_gadget_key_18");
				}
		}

		public static string item_gadget_key_19
		{
				get
				{
						return Get ("item_gadget_key_19");
				}
		}

		public static string item_gadget_key_2
		{
				get
				{
						return Get ("item_gadget_key_2");
				}
		}

		public static string item_gadget_key_20
		{
				get
				{
						return Get ("item_gadget_key_20");
				}
		}

		public static string item_gadget_key_3
		{
				get
				{
						return Get ("item_gadget_key_3");
				}
		}

		public static string item_gadget_key_4
		{
				get
				{
						return Get ("item_gadget_key_4");
				}
		}

		public static string item_gadget_key_5
		{
				get
				{
						return Get ("item_gadget_key_5");
				}
		}

		public static string item_gadget_key_6
		{
				get
				{
						return Get ("item_gadget_key_6");
				}
		}

		public static string item_gadget_key_7
		{
				get
				{
						return Get ("item_gadget_key_7");
				}
		}

		public static string item_gadget_key_8
		{
				get
				{
						return Get ("item_gadget_key_8");
				}
		}

		public static string item_gadget_key_9
		{
				get
				{
						return Get ("item_gadget_key_9");
				}
		}

		/// <summary>
		/// The item_marries_key series here carries suffixes 31 to 36. Each accessor still passes
		/// its full name as the term, so the number is never computed.
		/// </summary>
		public static string item_marries_key_31
		{
				get
				{
						return Get ("item_marries_key_31");
				}
		}

		public static string item_marries_key_32
		{
				get
				{
						return Get ("item_marries_key_32");
				}
		}

		public static string item_marries_key_33
		{
				get
				{
						return Get ("item_marries_key_33");
				}
		}

		public static string item_marries_key_34
		{
				get
				{
						return Get ("item_marries_key_34");
				}
		}

		public static string item_marries_key_35
		{
				get
				{
						return Get ("item_marries_key_35");
				}
		}

		public static string item_marries_key_36
		{
				get
				{
						return Get ("item_marries_key_36");
				}
		}

		/// <summary>
		/// The login_7_days_key series covers 1 to 7. The "7" inside the name is part of the term
		/// string and is not used as a value.
		/// </summary>
		public static string login_7_days_key_1
		{
				get
				{
						return Get ("login_7_days_key_1");
				}
		}

		public static string login_7_days_key_2
		{
				get
				{
						return Get ("login_7_days_key_2");
				}
		}

		public static string login_7_days_key_3
		{
				get
				{
						return Get ("login_7_days_key_3");
				}
		}

		public static string login_7_days_key_4
		{
				get
				{
						return Get ("login_7_days_key_4");
				}
		}

		public static string login_7_days_key_5
		{
				get
				{
						return Get ("login_7_days_key_5");
				}
		}

		public static string login_7_days_key_6
		{
				get
				{
						return Get ("login_7_days_key_6");
				}
		}

		public static string login_7_days_key_7
		{
				get
				{
						return Get ("login_7_days_key_7");
				}
		}

		/// <summary>
		/// The map_key series mixes lengths. map_key_10 comes first, then map_key_10001 (at
		/// "map_key_100" the next characters are '0' against '1'), then map_key_1001 to _1070, and
		/// only then map_key_11.
		/// </summary>
		public static string map_key_1
		{
				get
				{
						return Get ("map_key_1");
				}
		}

		public static string map_key_10
		{
				get
				{
						return Get ("map_key_10");
				}
		}

		public static string map_key_10001
		{
				get
				{
						return Get ("map_key_10001");
				}
		}

		public static string map_key_1001
		{
				get
				{
						return Get ("map_key_1001");
				}
		}

		public static string map_key_1002
		{
				get
				{
						return Get ("map_key_1002");
				}
		}

		public static string map_key_1003
		{
				get
				{
						return Get ("map_key_1003");
				}
		}

		public static string map_key_1004
		{
				get
				{
						return Get ("map_key_1004");
				}
		}

		public static string map_key_1005
		{
				get
				{
						return Get ("map_key_1005");
				}
		}

		public static string map_key_1006
		{
				get
				{
						return Get ("map_key_1006");
				}
		}

		public static string map_key_1007
		{
				get
				{
						return Get ("map_key_1007");
				}
		}

		public static string map_key_1008
		{
				get
				{
						return Get ("map_key_1008");
				}
		}

		public static string map_key_1009
		{
				get
				{
						return Get ("map_key_1009");
				}
		}

		public static string map_key_1010
		{
				get
				{
						return Get ("map_key_1010");
				}
		}

		public static string map_key_1011
		{
				get
				{
						return Get ("map_key_1011");
				}
		}

		public static string map_key_1012
		{
				get
				{
						return Get ("map_key_1012");
				}
		}

		public static string map_key_1013
		{
				get
				{
						return Get ("map_key_1013");
				}
		}

		public static string map_key_1014
		{
				get
				{
						return Get ("map_key_1014");
				}
		}

		public static string map_key_1015
		{
				get
				{
						return Get ("map_key_1015");
				}
		}

		public static string map_key_1016
		{
				get
				{
						return Get ("map_key_1016");
				}
		}

		public static string map_key_1017
		{
				get
				{
						return Get ("map_key_1017");
				}
		}

		public static string map_key_1018
		{
				get
				{
						return Get ("map_key_1018");
				}
		}

		public static string map_key_1019
		{
				get
				{
						return Get ("map_key_1019");
				}
		}

		public static string map_key_1020
		{
				get
				{
						return Get ("map_key_1020");
				}
		}

		public static string map_key_1021
		{
				get
				{
						return Get ("map_key_1021");
				}
		}

		public static string map_key_1022
		{
				get
				{
						return Get ("map_key_1022");
				}
		}

		public static string map_key_1023
		{
				get
				{
						return Get ("map_key_1023");
				}
		}

		public static string map_key_1024
		{
				get
				{
						return Get ("map_key_1024");
				}
		}

		public static string map_key_1025
		{
				get
				{
						return Get ("map_key_1025");
				}
		}

		public static string map_key_1026
		{
				get
				{
						return Get ("map_key_1026");
				}
		}

		public static string map_key_1027
		{
				get
				{
						return Get ("map_key_1027");
				}
		}

		public static string map_key_1028
		{
				get
				{
						return Get ("map_key_1028");
				}
		}

		public static string map_key_1029
		{
				get
				{
						return Get ("map_key_1029");
				}
		}

		public static string map_key_1030
		{
				get
				{
						return Get ("map_key_1030");
				}
		}

		public static string map_key_1031
		{
				get
				{
						return Get ("map_key_1031");
				}
		}

		public static string map_key_1032
		{
				get
				{
						return Get ("map_key_1032");
				}
		}

		public static string map_key_1033
		{
				get
				{
						return Get ("map_key_1033");
				}
		}

		public static string map_key_1034
		{
				get
				{
						return Get ("map_key_1034");
				}
		}

		public static string map_key_1035
		{
				get
				{
						return Get ("map_key_1035");
				}
		}

		public static string map_key_1036
		{
				get
				{
						return Get ("map_key_1036");
				}
		}

		public static string map_key_1037
		{
				get
				{
						return Get ("map_key_1037");
				}
		}

		public static string map_key_1038
		{
				get
				{
						return Get ("map_key_1038");
				}
		}

		public static string map_key_1039
		{
				get
				{
						return Get ("map_key_1039");
				}
		}

		public static string map_key_1040
		{
				get
				{
						return Get ("map_key_1040");
				}
		}

		public static string map_key_1041
		{
				get
				{
						return Get ("map_key_1041");
				}
		}

		public static string map_key_1042
		{
				get
				{
						return Get ("map_key_1042");
				}
		}

		public static string map_key_1043
		{
				get
				{
						return Get ("map_key_1043");
				}
		}

		public static string map_key_1044
		{
				get
				{
						return Get ("map_key_1044");
				}
		}

		public static string map_key_1045
		{
				get
				{
						return Get ("map_key_1045");
				}
		}

		public static string map_key_1046
		{
				get
				{
						return Get ("map_key_1046");
				}
		}

		public static string map_key_1047
		{
				get
				{
						return Get ("map_key_1047");
				}
		}

		public static string map_key_1048
		{
				get
				{
						return Get ("map_key_1048");
				}
		}

		public static string map_key_1049
		{
				get
				{
						return Get ("map_key_1049");
				}
		}

		public static string map_key_1050
		{
				get
				{
						return Get ("map_key_1050");
				}
		}

		public static string map_key_1051
		{
				get
				{
						return Get ("map_key_1051");
				}
		}

		public static string map_key_1052
		{
				get
				{
						return Get ("map_key_1052");
				}
		}

		public static string map_key_1053
		{
				get
				{
						return Get ("map_key_1053");
				}
		}

		public static string map_key_1054
		{
				get
				{
						return Get ("map_key_1054");
				}
		}

		public static string map_key_1055
		{
				get
				{
						return Get ("map_key_1055");
				}
		}

		public static string map_key_1056
		{
				get
				{
						return Get ("map_key_1056");
				}
		}

		public static string map_key_1057
		{
				get
				{
						return Get ("map_key_1057");
				}
		}

		public static string map_key_1058
		{
				get
				{
						return Get ("map_key_1058");
				}
		}

		public static string map_key_1059
		{
				get
				{
						return Get ("map_key_1059");
				}
		}

		public static string map_key_1060
		{
				get
				{
						return Get ("map_key_1060");
				}
		}

		public static string map_key_1061
		{
				get
				{
						return Get ("map_key_1061");
				}
		}

		public static string map_key_1062
		{
				get
				{
						return Get ("map_key_1062");
				}
		}

		public static string map_key_1063
		{
				get
				{
						return Get ("map_key_1063");
				}
		}

		public static string map_key_1064
		{
				get
				{
						return Get ("map_key_1064");
				}
		}

		public static string map_key_1065
		{
				get
				{
						return Get ("map_key_1065");
				}
		}

		public static string map_key_1066
		{
				get
				{
						return Get ("map_key_1066");
				}
		}

		public static string map_key_1067
		{
				get
				{
						return Get ("map_key_1067");
				}
		}

		public static string map_key_1068
		{
				get
				{
						return Get ("map_key_1068");
				}
		}

		public static string map_key_1069
		{
				get
				{
						return Get ("map_key_1069");
				}
		}

		public static string map_key_1070
		{
				get
				{
						return Get ("map_key_1070");
				}
		}

		public static string map_key_11
		{
				get
				{
						return Get ("map_key_11");
				}
		}

		public static string map_key_12
		{
				get
				{
						return Get ("map_key_12");
				}
		}

		public static string map_key_13
		{
				get
				{
						return Get ("map_key_13");
				}
		}

		public static string map_key_14
		{
				get
				{
						return Get ("map_key_14");
				}
		}

		public static string map_key_15
		{
				get
				{
						return Get ("map_key_15");
				}
		}

		public static string map_key_16
		{
				get
				{
						return Get ("map_key_16");
				}
		}

		public static string map_key_17
		{
				get
				{
						return Get ("map_key_17");
				}
		}

		public static string map_key_18
		{
				get
				{
						return Get ("map_key_18");
				}
		}

		public static string map_key_19
		{
				get
				{
						return Get ("map_key_19");
				}
		}

		public static string map_key_2
		{
				get
				{
						return Get ("map_key_2");
				}
		}

		public static string map_key_20
		{
				get
				{
						return Get ("map_key_20");
				}
		}

		/// <summary>
		/// map_key_2000 follows map_key_20 because "20" is its prefix. The 2000, 2100, 2200 and
		/// later hundreds blocks each come right after map_key_20, 21, 22 and so on.
		/// </summary>
		public static string map_key_2000
		{
				get
				{
						return Get ("map_key_2000");
				}
		}

		public static string map_key_2001
		{
				get
				{
						return Get ("map_key_2001");
				}
		}

		public static string map_key_2002
		{
				get
				{
						return Get ("map_key_2002");
				}
		}

		public static string map_key_2003
		{
				get
				{
						return Get ("map_key_2003");
				}
		}

		public static string map_key_2004
		{
				get
				{
						return Get ("map_key_2004");
				}
		}

		public static string map_key_2005
		{
				get
				{
						return Get ("map_key_2005");
				}
		}

		public static string map_key_2006
		{
				get
				{
						return Get ("map_key_2006");
				}
		}

		public static string map_key_2007
		{
				get
				{
						return Get ("map_key_2007");
				}
		}

		public static string map_key_2008
		{
				get
				{
						return Get ("map_key_2008");
				}
		}

		public static string map_key_2009
		{
				get
				{
						return Get ("map_key_2009");
				}
		}

		public static string map_key_2010
		{
				get
				{
						return Get ("map_key_2010");
				}
		}

		public static string map_key_21
		{
				get
				{
						return Get ("map_key_21");
				}
		}

		public static string map_key_2100
		{
				get
				{
						return Get ("map_key_2100");
				}
		}

		public static string map_key_2101
		{
				get
				{
						return Get ("map_key_2101");
				}
		}

		public static string map_key_2102
		{
				get
				{
						return Get ("map_key_2102");
				}
		}

		public static string map_key_2103
		{
				get
				{
						return Get ("map_key_2103");
				}
		}

		public static string map_key_2104
		{
				get
				{
						return Get ("map_key_2104");
				}
		}

		public static string map_key_2105
		{
				get
				{
						return Get ("map_key_2105");
				}
		}

		public static string map_key_2106
		{
				get
				{
						return Get ("map_key_2106");
				}
		}

		public static string map_key_2107
		{
				get
				{
						return Get ("map_key_2107");
				}
		}

		public static string map_key_2108
		{
				get
				{
						return Get ("map_key_2108");
				}
		}

		public static string map_key_2109
		{
				get
				{
						return Get ("map_key_2109");
				}
		}

		public static string map_key_2110
		{
				get
				{
						return Get ("map_key_2110");
				}
		}

		public static string map_key_22
		{
				get
				{
						return Get ("map_key_22");
				}
		}

		/// <summary>
		/// The 2200 block runs 2200, then 2202 to 2212, each passing its own full term string.
		/// </summary>
		public static string map_key_2200
		{
				get
				{
						return Get ("map_key_2200");
				}
		}

		public static string map_key_2202
		{
				get
				{
						return Get ("map_key_2202");
				}
		}

		public static string map_key_2203
		{
				get
				{
						return Get ("map_key_2203");
				}
		}

		public static string map_key_2204
		{
				get
				{
						return Get ("map_key_2204");
				}
		}

		public static string map_key_2205
		{
				get
				{
						return Get ("map_key_2205");
				}
		}

		public static string map_key_2206
		{
				get
				{
						return Get ("map_key_2206");
				}
		}

		public static string map_key_2207
		{
				get
				{
						return Get ("map_key_2207");
				}
		}

		public static string map_key_2208
		{
				get
				{
						return Get ("map_key_2208");
				}
		}

		public static string map_key_2209
		{
				get
				{
						return Get ("map_key_2209");
				}
		}

		public static string map_key_2210
		{
				get
				{
						return Get ("map_key_2210");
				}
		}

		public static string map_key_2211
		{
				get
				{
						return Get ("map_key_2211");
				}
		}

		public static string map_key_2212
		{
				get
				{
						return Get ("map_key_2212");
				}
		}

		public static string map_key_23
		{
				get
				{
						return Get ("map_key_23");
				}
		}

		public static string map_key_2300
		{
				get
				{
						return Get ("map_key_2300");
				}
		}

		public static string map_key_2301
		{
				get
				{
						return Get ("map_key_2301");
				}
		}

		public static string map_key_2302
		{
				get
				{
						return Get ("map_key_2302");
				}
		}

		public static string map_key_2303
		{
				get
				{
						return Get ("map_key_2303");
				}
		}

		public static string map_key_2305
		{
				get
				{
						return Get ("map_key_2305");
				}
		}

		public static string map_key_2307
		{
				get
				{
						return Get ("map_key_2307");
				}
		}

		public static string map_key_2308
		{
				get
				{
						return Get ("map_key_2308");
				}
		}

		public static string map_key_2309
		{
				get
				{
						return Get ("map_key_2309");
				}
		}

		public static string map_key_2310
		{
				get
				{
						return Get ("map_key_2310");
				}
		}

		public static string map_key_2311
		{
				get
				{
						return Get ("map_key_2311");
				}
		}

		public static string map_key_2312
		{
				get
				{
						return Get ("map_key_2312");
				}
		}

		public static string map_key_24
		{
				get
				{
						return Get ("map_key_24");
				}
		}

		public static string map_key_2400
		{
				get
				{
						return Get ("map_key_2400");
				}
		}

		public static string map_key_2401
		{
				get
				{
						return Get ("map_key_2401");
				}
		}

		public static string map_key_2402
		{
				get
				{
						return Get ("map_key_2402");
				}
		}

		public static string map_key_2403
		{
				get
				{
						return Get ("map_key_2403");
				}
		}

		public static string map_key_2404
		{
				get
				{
						return Get ("map_key_2404");
				}
		}

		public static string map_key_2405
		{
				get
				{
						return Get ("map_key_2405");
				}
		}

		public static string map_key_2406
		{
				get
				{
						return Get ("map_key_2406");
				}
		}

		public static string map_key_2407
		{
				get
				{
						return Get ("map_key_2407");
				}
		}

		public static string map_key_2408
		{
				get
				{
						return Get ("map_key_2408");
				}
		}

		public static string map_key_2409
		{
				get
				{
						return Get ("map_key_2409");
				}
		}

		public static string map_key_2410
		{
				get
				{
						return Get ("map_key_2410");
				}
		}

		public static string map_key_2411
		{
				get
				{
						return Get ("map_key_2411");
				}
		}

		public static string map_key_2412
		{
				get
				{
						return Get ("map_key_2412");
				}
		}

		public static string map_key_25
		{
				get
				{
						return Get ("map_key_25");
				}
		}

		public static string map_key_2500
		{
				get
				{
						return Get ("map_key_2500");
				}
		}

		public static string map_key_2501
		{
				get
				{
						return Get ("map_key_2501");
				}
		}

		public static string map_key_2502
		{
				get
				{
						return Get ("map_key_2502");
				}
		}

		public static string map_key_2503
		{
				get
				{
						return Get ("map_key_2503");
				}
		}

		public static string map_key_2504
		{
				get
				{
						return Get ("map_key_2504");
				}
		}

		public static string map_key_2505
		{
				get
				{
						return Get ("map_key_2505");
				}
		}

		public static string map_key_2506
		{
				get
				{
						return Get ("map_key_2506");
				}
		}

		public static string map_key_2507
		{
				get
				{
						return Get ("map_key_2507");
				}
		}

		public static string map_key_2508
		{
				get
				{
						return Get ("map_key_2508");
				}
		}

		public static string map_key_26
		{
				get
				{
						return Get ("map_key_26");
				}
		}

		public static string map_key_2600
		{
				get
				{
						return Get ("map_key_2600");
				}
		}

		public static string map_key_2601
		{
				get
				{
						return Get ("map_key_2601");
				}
		}

		public static string map_key_2602
		{
				get
				{
						return Get ("map_key_2602");
				}
		}

		public static string map_key_2603
		{
				get
				{
						return Get ("map_key_2603");
				}
		}

		public static string map_key_2604
		{
				get
				{
						return Get ("map_key_2604");
				}
		}

		public static string map_key_2605
		{
				get
				{
						return Get ("map_key_2605");
				}
		}

		public static string map_key_2606
		{
				get
				{
						return Get ("map_key_2606");
				}
		}

		public static string map_key_2607
		{
				get
				{
						return Get ("map_key_2607");
				}
		}

		public static string map_key_2608
		{
				get
				{
						return Get ("map_key_2608");
				}
		}

		public static string map_key_2609
		{
				get
				{
						return Get ("map_key_2609");
				}
		}

		public static string map_key_2610
		{
				get
				{
						return Get ("map_key_2610");
				}
		}

		public static string map_key_2611
		{
				get
				{
						return Get ("map_key_2611");
				}
		}

		public static string map_key_2612
		{
				get
				{
						return Get ("map_key_2612");
				}
		}

		public static string map_key_27
		{
				get
				{
						return Get ("map_key_27");
				}
		}

		public static string map_key_2700
		{
				get
				{
						return Get ("map_key_2700");
				}
		}

		public static string map_key_2701
		{
				get
				{
						return Get ("map_key_2701");
				}
		}

		public static string map_key_2702
		{
				get
				{
						return Get ("map_key_2702");
				}
		}

		public static string map_key_2703
		{
				get
				{
						return Get ("map_key_2703");
				}
		}

		public static string map_key_2704
		{
				get
				{
						return Get ("map_key_2704");
				}
		}

		public static string map_key_2705
		{
				get
				{
						return Get ("map_key_2705");
				}
		}

		public static string map_key_2706
		{
				get
				{
						return Get ("map_key_2706");
				}
		}

		public static string map_key_2707
		{
				get
				{
						return Get ("map_key_2707");
				}
		}

		public static string map_key_28
		{
				get
				{
						return Get ("map_key_28");
				}
		}

		public static string map_key_29
		{
				get
				{
						return Get ("map_key_29");
				}
		}

		public static string map_key_3
		{
				get
				{
						return Get ("map_key_3");
				}
		}

		public static string map_key_30
		{
				get
				{
						return Get ("map_key_30");
				}
		}

		/// <summary>
		/// map_key_3000 to _3004 come after map_key_30 and before map_key_31, by the same prefix
		/// rule as the 2000 block.
		/// </summary>
		public static string map_key_3000
		{
				get
				{
						return Get ("map_key_3000");
				}
		}

		public static string map_key_3001
		{
				get
				{
						return Get ("map_key_3001");
				}
		}

		public static string map_key_3002
		{
				get
				{
						return Get ("map_key_3002");
				}
		}

		public static string map_key_3003
		{
				get
				{
						return Get ("map_key_3003");
				}
		}

		public static string map_key_3004
		{
				get
				{
						return Get ("map_key_3004");
				}
		}

		public static string map_key_31
		{
				get
				{
						return Get ("map_key_31");
				}
		}

		public static string map_key_3100
		{
				get
				{
						return Get ("map_key_3100");
				}
		}

		public static string map_key_3101
		{
				get
				{
						return Get ("map_key_3101");
				}
		}

		public static string map_key_3102
		{
				get
				{
						return Get ("map_key_3102");
				}
		}

		public static string map_key_3103
		{
				get
				{
						return Get ("map_key_3103");
				}
		}

		public static string map_key_3104
		{
				get
				{
						return Get ("map_key_3104");
				}
		}

		public static string map_key_32
		{
				get
				{
						return Get ("map_key_32");
				}
		}

		public static string map_key_3200
		{
				get
				{
						return Get ("map_key_3200");
				}
		}

		public static string map_key_3201
		{
				get
				{
						return Get ("map_key_3201");
				}
		}

		public static string map_key_3202
		{
				get
				{
						return Get ("map_key_3202");
				}
		}

		public static string map_key_3203
		{
				get
				{
						return Get ("map_key_3203");
				}
		}

		public static string map_key_3204
		{
				get
				{
						return Get ("map_key_3204");
				}
		}

		public static string map_key_3205
		{
				get
				{
						return Get ("map_key_3205");
				}
		}

		public static string map_key_3206
		{
				get
				{
						return Get ("map_key_3206");
				}
		}

		public static string map_key_33
		{
				get
				{
						return Get ("map_key_33");
				}
		}

		public static string map_key_3300
		{
				get
				{
						return Get ("map_key_3300");
				}
		}

		public static string map_key_3301
		{
				get
				{
						return Get ("map_key_3301");
				}
		}

		public static string map_key_3302
		{
				get
				{
						return Get ("map_key_3302");
				}
		}

		public static string map_key_3303
		{
				get
				{
						return Get ("map_key_3303");
				}
		}

		public static string map_key_3304
		{
				get
				{
						return Get ("map_key_3304");
				}
		}

		public static string map_key_3305
		{
				get
				{
						return Get ("map_key_3305");
				}
		}

		public static string map_key_34
		{
				get
				{
						return Get ("map_key_34");
				}
		}

		public static string map_key_35
		{
				get
				{
						return Get ("map_key_35");
				}
		}

		public static string map_key_36
		{
				get
				{
						return Get ("map_key_36");
				}
		}

		public static string map_key_37
		{
				get
				{
						return Get ("map_key_37");
				}
		}

		public static string map_key_38
		{
				get
				{
						return Get ("map_key_38");
				}
		}

		public static string map_key_39
		{
				get
				{
						return Get ("map_key_39");
				}
		}

		public static string map_key_4
		{
				get
				{
						return Get ("map_key_4");
				}
		}

		public static string map_key_40
		{
				get
				{
						return Get ("map_key_40");
				}
		}

		public static string map_key_41
		{
				get
				{
						return Get ("map_key_41");
				}
		}

		public static string map_key_42
		{
				get
				{
						return Get ("map_key_42");
				}
		}

		public static string map_key_43
		{
				get
				{
						return Get ("map_key_43");
				}
		}

		public static string map_key_44
		{
				get
				{
						return Get ("map_key_44");
				}
		}

		public static string map_key_45
		{
				get
				{
						return Get ("map_key_45");
				}
		}

		public static string map_key_46
		{
				get
				{
						return Get ("map_key_46");
				}
		}

		public static string map_key_47
		{
				get
				{
						return Get ("map_key_47");
				}
		}

		public static string map_key_48
		{
				get
				{
						return Get ("map_key_48");
				}
		}

		public static string map_key_49
		{
				get
				{
						return Get ("map_key_49");
				}
		}

		public static string map_key_5
		{
				get
				{
						return Get ("map_key_5");
				}
		}

		public static string map_key_50
		{
				get
				{
						return Get ("map_key_50");
				}
		}

		public static string map_key_51
		{
				get
				{
						return Get ("map_key_51");
				}
		}

		public static string map_key_52
		{
				get
				{
						return Get ("map_key_52");
				}
		}

		public static string map_key_53
		{
				get
				{
						return Get ("map_key_53");
				}
		}

		public static string map_key_54
		{
				get
				{
						return Get ("map_key_54");
				}
		}

		public static string map_key_55
		{
				get
				{
						return Get ("map_key_55");
				}
		}

		public static string map_key_56
		{
				get
				{
						return Get ("map_key_56");
				}
		}

		public static string map_key_57
		{
				get
				{
						return Get ("map_key_57");
				}
		}

		public static string map_key_58
		{
				get
				{
						return Get ("map_key_58");
				}
		}

		public static string map_key_59
		{
				get
				{
						return Get ("map_key_59");
				}
		}

		public static string map_key_6
		{
				get
				{
						return Get ("map_key_6");
				}
		}

		public static string map_key_60
		{
				get
				{
						return Get ("map_key_60");
				}
		}

		public static string map_key_61
		{
				get
				{
						return Get ("map_key_61");
				}
		}

		public static string map_key_62
		{
				get
				{
						return Get ("map_key_62");
				}
		}

		public static string map_key_63
		{
				get
				{
						return Get ("map_key_63");
				}
		}

		public static string map_key_64
		{
				get
				{
						return Get ("map_key_64");
				}
		}

		public static string map_key_65
		{
				get
				{
						return Get ("map_key_65");
				}
		}

		public static string map_key_66
		{
				get
				{
						return Get ("map_key_66");
				}
		}

		public static string map_key_67
		{
				get
				{
						return Get ("map_key_67");
				}
		}

		public static string map_key_68
		{
				get
				{
						return Get ("map_key_68");
				}
		}

		public static string map_key_69
		{
				get
				{
						return Get ("map_key_69");
				}
		}

		public static string map_key_7
		{
				get
				{
						return Get ("map_key_7");
				}
		}

		public static string map_key_70
		{
				get
				{
						return Get ("map_key_70");
				}
		}

		public static string map_key_8
		{
				get
				{
						return Get ("map_key_8");
				}
		}

		public static string map_key_9
		{
				get
				{
						return Get ("map_key_9");
				}
		}

		/// <summary>
		/// The material_key series covers 1 to 25. In text order _25 is followed by _3.
		/// </summary>
		public static string material_key_1
		{
				get
				{
						return Get ("material_key_1");
				}
		}

		public static string material_key_10
		{
				get
				{
						return Get ("material_key_10");
				}
		}

		public static string material_key_11
		{
				get
				{
						return Get ("material_key_11");
				}
		}

		public static string material_key_12
		{
				get
				{
						return Get ("material_key_12");
				}
		}

		public static string material_key_13
		{
				get
				{
						return Get ("material_key_13");
				}
		}

		public static string material_key_14
		{
				get
				{
						return Get ("material_key_14");
				}
		}

		public static string material_key_15
		{
				get
				{
						return Get ("material_key_15");
				}
		}

		public static string material_key_16
		{
				get
				{
						return Get ("material_key_16");
				}
		}

		public static string material_key_17
		{
				get
				{
						return Get ("material_key_17");
				}
		}

		public static string material_key_18
		{
				get
				{
						return Get ("material_key_18");
				}
		}

		public static string material_key_19
		{
				get
				{
						return Get ("material_key_19");
				}
		}

		public static string material_key_2
		{
				get
				{
						return Get ("material_key_2");
				}
		}

		public static string material_key_20
		{
				get
				{
						return Get ("material_key_20");
				}
		}

		public static string material_key_21
		{
				get
				{
						return Get ("material_key_21");
				}
		}

		public static string material_key_22
		{
				get
				{
						return Get ("material_key_22");
				}
		}

		public static string material_key_23
		{
				get
				{
						return Get ("material_key_23");
				}
		}

		public static string material_key_24
		{
				get
				{
						return Get ("material_key_24");
				}
		}

		public static string material_key_25
		{
				get
				{
						return Get ("material_key_25");
				}
		}

		public static string material_key_3
		{
				get
				{
						return Get ("material_key_3");
				}
		}

		public static string material_key_4
		{
				get
				{
						return Get ("material_key_4");
				}
		}

		public static string material_key_5
		{
				get
				{
						return Get ("material_key_5");
				}
		}

		public static string material_key_6
		{
				get
				{
						return Get ("material_key_6");
				}
		}

		public static string material_key_7
		{
				get
				{
						return Get ("material_key_7");
				}
		}

		public static string material_key_8
		{
				get
				{
						return Get ("material_key_8");
				}
		}

		public static string material_key_9
		{
				get
				{
						return Get ("material_key_9");
				}
		}

		/// <summary>
		/// moibanbeFB is a different string from Moibanbe, which appears among the uppercase names.
		/// It sorts here only because its first letter is lowercase.
		/// </summary>
		public static string moibanbeFB
		{
				get
				{
						return Get ("moibanbeFB");
				}
		}

		/// <summary>
		/// The pet_fruit_key series (1 to 47) sorts before the pet_key series because 'f' is lower
		/// than 'k' after the shared "pet_".
		/// </summary>
		public static string pet_fruit_key_1
		{
				get
				{
						return Get ("pet_fruit_key_1");
				}
		}

		public static string pet_fruit_key_10
		{
				get
				{
						return Get ("pet_fruit_key_10");
				}
		}

		public static string pet_fruit_key_11
		{
				get
				{
						return Get ("pet_fruit_key_11");
				}
		}

		public static string pet_fruit_key_12
		{
				get
				{
						return Get ("pet_fruit_key_12");
				}
		}

		public static string pet_fruit_key_13
		{
				get
				{
						return Get ("pet_fruit_key_13");
				}
		}

		public static string pet_fruit_key_14
		{
				get
				{
						return Get ("pet_fruit_key_14");
				}
		}

		public static string pet_fruit_key_15
		{
				get
				{
						return Get ("pet_fruit_key_15");
				}
		}

		public static string pet_fruit_key_16
		{
				get
				{
						return Get ("pet_fruit_key_16");
				}
		}

		public static string pet_fruit_key_17
		{
				get
				{
						return Get ("pet_fruit_key_17");
				}
		}

		public static string pet_fruit_key_18
		{
				get
				{
						return Get ("pet_fruit_key_18");
				}
		}

		public static string pet_fruit_key_19
		{
				get
				{
						return Get ("pet_fruit_key_19");
				}
		}

		public static string pet_fruit_key_2
		{
				get
				{
						return Get ("pet_fruit_key_2");
				}
		}

		public static string pet_fruit_key_20
		{
				get
				{
						return Get ("pet_fruit_key_20");
				}
		}

		public static string pet_fruit_key_21
		{
				get
				{
						return Get ("pet_fruit_key_21");
				}
		}

		public static string pet_fruit_key_22
		{
				get
				{
						return Get ("pet_fruit_key_22");
				}
		}

		public static string pet_fruit_key_23
		{
				get
				{
						return Get ("pet_fruit_key_23");
				}
		}

		public static string pet_fruit_key_24
		{
				get
				{
						return Get ("pet_fruit_key_24");
				}
		}

		public static string pet_fruit_key_25
		{
				get
				{
						return Get ("pet_fruit_key_25");
				}
		}

		public static string pet_fruit_key_26
		{
				get
				{
						return Get ("pet_fruit_key_26");
				}
		}

		public static string pet_fruit_key_27
		{
				get
				{
						return Get ("pet_fruit_key_27");
				}
		}

		public static string pet_fruit_key_28
		{
				get
				{
						return Get ("pet_fruit_key_28");
				}
		}

		public static string pet_fruit_key_29
		{
				get
				{
						return Get ("pet_fruit_key_29");
				}
		}

		public static string pet_fruit_key_3
		{
				get
				{
						return Get ("pet_fruit_key_3");
				}
		}

		public static string pet_fruit_key_30
		{
				get
				{
						return Get ("pet_fruit_key_30");
				}
		}

		public static string pet_fruit_key_31
		{
				get
				{
						return Get ("pet_fruit_key_31");
				}
		}

		public static string pet_fruit_key_32
		{
				get
				{
						return Get ("pet_fruit_key_32");
				}
		}

		public static string pet_fruit_key_33
		{
				get
				{
						return Get ("pet_fruit_key_33");
				}
		}

		public static string pet_fruit_key_34
		{
				get
				{
						return Get ("pet_fruit_key_34");
				}
		}

		public static string pet_fruit_key_35
		{
				get
				{
						return Get ("pet_fruit_key_35");
				}
		}

		public static string pet_fruit_key_36
		{
				get
				{
						return Get ("pet_fruit_key_36");
				}
		}

		public static string pet_fruit_key_37
		{
				get
				{
						return Get ("pet_fruit_key_37");
				}
		}

		public static string pet_fruit_key_38
		{
				get
				{
						return Get ("pet_fruit_key_38");
				}
		}

		public static string pet_fruit_key_39
		{
				get
				{
						return Get ("pet_fruit_key_39");
				}
		}

		public static string pet_fruit_key_4
		{
				get
				{
						return Get ("pet_fruit_key_4");
				}
		}

		public static string pet_fruit_key_40
		{
				get
				{
						return Get ("pet_fruit_key_40");
				}
		}

		public static string pet_fruit_key_41
		{
				get
				{
						return Get ("pet_fruit_key_41");
				}
		}

		public static string pet_fruit_key_42
		{
				get
				{
						return Get ("pet_fruit_key_42");
				}
		}

		public static string pet_fruit_key_43
		{
				get
				{
						return Get ("pet_fruit_key_43");
				}
		}

		public static string pet_fruit_key_44
		{
				get
				{
						return Get ("pet_fruit_key_44");
				}
		}

		public static string pet_fruit_key_45
		{
				get
				{
						return Get ("pet_fruit_key_45");
				}
		}

		public static string pet_fruit_key_46
		{
				get
				{
						return Get ("pet_fruit_key_46");
				}
		}

		public static string pet_fruit_key_47
		{
				get
				{
						return Get ("pet_fruit_key_47");
				}
		}

		public static string pet_fruit_key_5
		{
				get
				{
						return Get ("pet_fruit_key_5");
				}
		}

		public static string pet_fruit_key_6
		{
				get
				{
						return Get ("pet_fruit_key_6");
				}
		}

		public static string pet_fruit_key_7
		{
				get
				{
						return Get ("pet_fruit_key_7");
				}
		}

		public static string pet_fruit_key_8
		{
				get
				{
						return Get ("pet_fruit_key_8");
				}
		}

		public static string pet_fruit_key_9
		{
				get
				{
						return Get ("pet_fruit_key_9");
				}
		}

		/// <summary>
		/// The pet_key series covers 1 to 11, so text order gives 1, 10, 11, 2 through 9.
		/// </summary>
		public static string pet_key_1
		{
				get
				{
						return Get ("pet_key_1");
				}
		}

		public static string pet_key_10
		{
				get
				{
						return Get ("pet_key_10");
				}
		}

		public static string pet_key_11
		{
				get
				{
						return Get ("pet_key_11");
				}
		}

		public static string pet_key_2
		{
				get
				{
						return Get ("pet_key_2");
				}
		}

		public static string pet_key_3
		{
				get
				{
						return Get ("pet_key_3");
				}
		}

		public static string pet_key_4
		{
				get
				{
						return Get ("pet_key_4");
				}
		}

		public static string pet_key_5
		{
				get
				{
						return Get ("pet_key_5");
				}
		}

		public static string pet_key_6
		{
				get
				{
						return Get ("pet_key_6");
				}
		}

		public static string pet_key_7
		{
				get
				{
						return Get ("pet_key_7");
				}
		}

		public static string pet_key_8
		{
				get
				{
						return Get ("pet_key_8");
				}
		}

		public static string pet_key_9
		{
				get
				{
						return Get ("pet_key_9");
				}
		}

		public static string phongdau
		{
				get
				{
						return Get ("phongdau");
				}
		}

		/// <summary>
		/// The quick_menu_key series covers 1 to 9. All suffixes are single digits, so text order
		/// and numeric order agree here.
		/// </summary>
		public static string quick_menu_key_1
		{
				get
				{
						return Get ("quick_menu_key_1");
				}
		}

		public static string quick_menu_key_2
		{
				get
				{
						return Get ("quick_menu_key_2");
				}
		}

		public static string quick_menu_key_3
		{
				get
				{
						return Get ("quick_menu_key_3");
				}
		}

		public static string quick_menu_key_4
		{
				get
				{
						return Get ("quick_menu_key_4");
				}
		}

		public static string quick_menu_key_5
		{
				get
				{
						return Get ("quick_menu_key_5");
				}
		}

		public static string quick_menu_key_6
		{
				get
				{
						return Get ("quick_menu_key_6");
				}
		}

		public static string quick_menu_key_7
		{
				get
				{
						return Get ("quick_menu_key_7");
				}
		}

		public static string quick_menu_key_8
		{
				get
				{
						return Get ("quick_menu_key_8");
				}
		}

		public static string quick_menu_key_9
		{
				get
				{
						return Get ("quick_menu_key_9");
				}
		}

		/// <summary>
		/// The rank_key series covers 1 to 34. Text order puts _30 to _34 between _3 and _4.
		/// </summary>
		public static string rank_key_1
		{
				get
				{
						return Get ("rank_key_1");
				}
		}

		public static string rank_key_10
		{
				get
				{
						return Get ("rank_key_10");
				}
		}

		public static string rank_key_11
		{
				get
				{
						return Get ("rank_key_11");
				}
		}

		public static string rank_key_12
		{
				get
				{
						return Get ("rank_key_12");
				}
		}

		public static string rank_key_13
		{
				get
				{
						return Get ("rank_key_13");
				}
		}

		public static string rank_key_14
		{
				get
				{
						return Get ("rank_key_14");
				}
		}

		public static string rank_key_15
		{
				get
				{
						return Get ("rank_key_15");
				}
		}

		public static string rank_key_16
		{
				get
				{
						return Get ("rank_key_16");
				}
		}

		public static string rank_key_17
		{
				get
				{
						return Get ("rank_key_17");
				}
		}

		public static string rank_key_18
		{
				get
				{
						return Get ("rank_key_18");
				}
		}

		public static string rank_key_19
		{
				get
				{
						return Get ("rank_key_19");
				}
		}

		public static string rank_key_2
		{
				get
				{
						return Get ("rank_key_2");
				}
		}

		public static string rank_key_20
		{
				get
				{
						return Get ("rank_key_20");
				}
		}

		public static string rank_key_21
		{
				get
				{
						return Get ("rank_key_21");
				}
		}

		public static string rank_key_22
		{
				get
				{
						return Get ("rank_key_22");
				}
		}

		public static string rank_key_23
		{
				get
				{
						return Get ("rank_key_23");
				}
		}

		public static string rank_key_24
		{
				get
				{
						return Get ("rank_key_24");
				}
		}

		public static string rank_key_25
		{
				get
				{
						return Get ("rank_key_25");
				}
		}

		public static string rank_key_26
		{
				get
				{
						return Get ("rank_key_26");
				}
		}

		public static string rank_key_27
		{
				get
				{
						return Get ("rank_key_27");
				}
		}

		public static string rank_key_28
		{
				get
				{
						return Get ("rank_key_28");
				}
		}

		public static string rank_key_29
		{
				get
				{
						return Get ("rank_key_29");
				}
		}

		public static string rank_key_3
		{
				get
				{
						return Get ("rank_key_3");
				}
		}

		public static string rank_key_30
		{
				get
				{
						return Get ("rank_key_30");
				}
		}

		public static string rank_key_31
		{
				get
				{
						return Get ("rank_key_31");
				}
		}

		public static string rank_key_32
		{
				get
				{
						return Get ("rank_key_32");
				}
		}

		public static string rank_key_33
		{
				get
				{
						return Get ("rank_key_33");
				}
		}

		public static string rank_key_34
		{
				get
				{
						return Get ("rank_key_34");
				}
		}

		public static string rank_key_4
		{
				get
				{
						return Get ("rank_key_4");
				}
		}

		public static string rank_key_5
		{
				get
				{
						return Get ("rank_key_5");
				}
		}

		public static string rank_key_6
		{
				get
				{
						return Get ("rank_key_6");
				}
		}

		public static string rank_key_7
		{
				get
				{
						return Get ("rank_key_7");
				}
		}

		public static string rank_key_8
		{
				get
				{
						return Get ("rank_key_8");
				}
		}

		public static string rank_key_9
		{
				get
				{
						return Get ("rank_key_9");
				}
		}

		/// <summary>
		/// The set_avatar_key series runs 1 to 114. The _100 to _109 block sits between _10 and
		/// _11, and _110 to _114 sit between _11 and _12.
		/// </summary>
		public static string set_avatar_key_1
		{
				get
				{
						return Get ("set_avatar_key_1");
				}
		}

		public static string set_avatar_key_10
		{
				get
				{
						return Get ("set_avatar_key_10");
				}
		}

		public static string set_avatar_key_100
		{
				get
				{
						return Get ("set_avatar_key_100");
				}
		}

		public static string set_avatar_key_101
		{
				get
				{
						return Get ("set_avatar_key_101");
				}
		}

		public static string set_avatar_key_102
		{
				get
				{
						return Get ("set_avatar_key_102");
				}
		}

		public static string set_avatar_key_103
		{
				get
				{
						return Get ("set_avatar_key_103");
				}
		}

		public static string set_avatar_key_104
		{
				get
				{
						return Get ("set_avatar_key_104");
				}
		}

		public static string set_avatar_key_105
		{
				get
				{
						return Get ("set_avatar_key_105");
				}
		}

		public static string set_avatar_key_106
		{
				get
				{
						return Get ("set_avatar_key_106");
				}
		}

		public static string set_avatar_key_107
		{
				get
				{
						return Get ("set_avatar_key_107");
				}
		}

		public static string set_avatar_key_108
		{
				get
				{
						return Get ("set_avatar_key_108");
				}
		}

		public static string set_avatar_key_109
		{
				get
				{
						return Get ("set_avatar_key_109");
				}
		}

		public static string set_avatar_key_11
		{
				get
				{
						return Get ("set_avatar_key_11");
				}
		}

		public static string set_avatar_key_110
		{
				get
				{
						return Get ("set_avatar_key_110");
				}
		}

		public static string set_avatar_key_111
		{
				get
				{
						return Get ("set_avatar_key_111");
				}
		}

		public static string set_avatar_key_112
		{
				get
				{
						return Get ("set_avatar_key_112");
				}
		}

		public static string set_avatar_key_113
		{
				get
				{
						return Get ("set_avatar_key_113");
				}
		}

		public static string set_avatar_key_114
		{
				get
				{
						return Get ("set_avatar_key_114");
				}
		}

		public static string set_avatar_key_12
		{
				get
				{
						return Get ("set_avatar_key_12");
				}
		}

		public static string set_avatar_key_13
		{
				get
				{
						return Get ("set_avatar_key_13");
				}
		}

		public static string set_avatar_key_14
		{
				get
				{
						return Get ("set_avatar_key_14");
				}
		}

		public static string set_avatar_key_15
		{
				get
				{
						return Get ("set_avatar_key_15");
				}
		}

		public static string set_avatar_key_16
		{
				get
				{
						return Get ("set_avatar_key_16");
				}
		}

		public static string set_avatar_key_17
		{
				get
				{
						return Get ("set_avatar_key_17");
				}
		}

		public static string set_avatar_key_18
		{
				get
				{
						return Get ("set_avatar_key_18");
				}
		}

		public static string set_avatar_key_19
		{
				get
				{
						return Get ("set_avatar_key_19");
				}
		}

		public static string set_avatar_key_2
		{
				get
				{
						return Get ("set_avatar_key_2");
				}
		}

		public static string set_avatar_key_20
		{
				get
				{
						return Get ("set_avatar_key_20");
				}
		}

		public static string set_avatar_key_21
		{
				get
				{
						return Get ("set_avatar_key_21");
				}
		}

		public static string set_avatar_key_22
		{
				get
				{
						return Get ("set_avatar_key_22");
				}
		}

		public static string set_avatar_key_23
		{
				get
				{
						return Get ("set_avatar_key_23");
				}
		}

		public static string set_avatar_key_24
		{
				get
				{
						return Get ("set_avatar_key_24");
				}
		}

		public static string set_avatar_key_25
		{
				get
				{
						return Get ("set_avatar_key_25");
				}
		}

		public static string set_avatar_key_26
		{
				get
				{
						return Get ("set_avatar_key_26");
				}
		}

		public static string set_avatar_key_27
		{
				get
				{
						return Get ("set_avatar_key_27");
				}
		}

		public static string set_avatar_key_28
		{
				get
				{
						return Get ("set_avatar_key_28");
				}
		}

		public static string set_avatar_key_29
		{
				get
				{
						return Get ("set_avatar_key_29");
				}
		}

		public static string set_avatar_key_3
		{
				get
				{
						return Get ("set_avatar_key_3");
				}
		}

		public static string set_avatar_key_30
		{
				get
				{
						return Get ("set_avatar_key_30");
				}
		}

		public static string set_avatar_key_31
		{
				get
				{
						return Get ("set_avatar_key_31");
				}
		}

		public static string set_avatar_key_32
		{
				get
				{
						return Get ("set_avatar_key_32");
				}
		}

		public static string set_avatar_key_33
		{
				get
				{
						return Get ("set_avatar_key_33");
				}
		}

		public static string set_avatar_key_34
		{
				get
				{
						return Get ("set_avatar_key_34");
				}
		}

		public static string set_avatar_key_35
		{
				get
				{
						return Get ("set_avatar_key_35");
				}
		}

		public static string set_avatar_key_36
		{
				get
				{
						return Get ("set_avatar_key_36");
				}
		}

		public static string set_avatar_key_37
		{
				get
				{
						return Get ("set_avatar_key_37");
				}
		}

		public static string set_avatar_key_38
		{
				get
				{
						return Get ("set_avatar_key_38");
				}
		}

		public static string set_avatar_key_39
		{
				get
				{
						return Get ("set_avatar_key_39");
				}
		}

		public static string set_avatar_key_4
		{
				get
				{
						return Get ("set_avatar_key_4");
				}
		}

		public static string set_avatar_key_40
		{
				get
				{
						return Get ("set_avatar_key_40");
				}
		}

		public static string set_avatar_key_41
		{
				get
				{
						return Get ("set_avatar_key_41");
				}
		}

		public static string set_avatar_key_42
		{
				get
				{
						return Get ("set_avatar_key_42");
				}
		}

		public static string set_avatar_key_43
		{
				get
				{
						return Get ("set_avatar_key_43");
				}
		}

		public static string set_avatar_key_44
		{
				get
				{
						return Get ("set_avatar_key_44");
				}
		}

		public static string set_avatar_key_45
		{
				get
				{
						return Get ("set_avatar_key_45");
				}
		}

		public static string set_avatar_key_46
		{
				get
				{
						return Get ("set_avatar_key_46");
				}
		}

		public static string set_avatar_key_47
		{
				get
				{
						return Get ("set_avatar_key_47");
				}
		}

		public static string set_avatar_key_48
		{
				get
				{
						return Get ("set_avatar_key_48");
				}
		}

		public static string set_avatar_key_49
		{
				get
				{
						return Get ("set_avatar_key_49");
				}
		}

		public static string set_avatar_key_5
		{
				get
				{
						return Get ("set_avatar_key_5");
				}
		}

		public static string set_avatar_key_50
		{
				get
				{
						return Get ("set_avatar_key_50");
				}
		}

		public static string set_avatar_key_51
		{
				get
				{
						return Get ("set_avatar_key_51");
				}
		}

		public static string set_avatar_key_52
		{
				get
				{
						return Get ("set_avatar_key_52");
				}
		}

		public static string set_avatar_key_53
		{
				get
				{
						return Get ("set_avatar_key_53");
				}
		}

		public static string set_avatar_key_54
		{
				get
				{
						return Get ("set_avatar_key_54");
				}
		}

		public static string set_avatar_key_55
		{
				get
				{
						return Get ("set_avatar_key_55");
				}
		}

		public static string set_avatar_key_56
		{
				get
				{
						return Get ("set_avatar_key_56");
				}
		}

		public static string set_avatar_key_57
		{
				get
				{
						return Get ("set_avatar_key_57");
				}
		}

		public static string set_avatar_key_58
		{
				get
				{
						return Get ("set_avatar_key_58");
				}
		}

		public static string set_avatar_key_59
		{
				get
				{
						return Get ("set_avatar_key_59");
				}
		}

		public static string set_avatar_key_6
		{
				get
				{
						return Get ("set_avatar_key_6");
				}
		}

		public static string set_avatar_key_60
		{
				get
				{
						return Get ("set_avatar_key_60");
				}
		}

		public static string set_avatar_key_61
		{
				get
				{
						return Get ("set_avatar_key_61");
				}
		}

		public static string set_avatar_key_62
		{
				get
				{
						return Get ("set_avatar_key_62");
				}
		}

		public static string set_avatar_key_63
		{
				get
				{
						return Get ("set_avatar_key_63");
				}
		}

		public static string set_avatar_key_64
		{
				get
				{
						return Get ("set_avatar_key_64");
				}
		}

		public static string set_avatar_key_65
		{
				get
				{
						return Get ("set_avatar_key_65");
				}
		}

		public static string set_avatar_key_66
		{
				get
				{
						return Get ("set_avatar_key_66");
				}
		}

		public static string set_avatar_key_67
		{
				get
				{
						return Get ("set_avatar_key_67");
				}
		}

		public static string set_avatar_key_68
		{
				get
				{
						return Get ("set_avatar_key_68");
				}
		}

		public static string set_avatar_key_69
		{
				get
				{
						return Get ("set_avatar_key_69");
				}
		}

		public static string set_avatar_key_7
		{
				get
				{
						return Get ("set_avatar_key_7");
				}
		}

		public static string set_avatar_key_70
		{
				get
				{
						return Get ("set_avatar_key_70");
				}
		}

		public static string set_avatar_key_71
		{
				get
				{
						return Get ("set_avatar_key_71");
				}
		}

		public static string set_avatar_key_72
		{
				get
				{
						return Get ("set_avatar_key_72");
				}
		}

		public static string set_avatar_key_73
		{
				get
				{
						return Get ("set_avatar_key_73");
				}
		}

		public static string set_avatar_key_74
		{
				get
				{
						return Get ("set_avatar_key_74");
				}
		}

		public static string set_avatar_key_75
		{
				get
				{
						return Get ("set_avatar_key_75");
				}
		}

		public static string set_avatar_key_76
		{
				get
				{
						return Get ("set_avatar_key_76");
				}
		}

		public static string set_avatar_key_77
		{
				get
				{
						return Get ("set_avatar_key_77");
				}
		}

		public static string set_avatar_key_78
		{
				get
				{
						return Get ("set_avatar_key_78");
				}
		}

		public static string set_avatar_key_79
		{
				get
				{
						return Get ("set_avatar_key_79");
				}
		}

		public static string set_avatar_key_8
		{
				get
				{
						return Get ("set_avatar_key_8");
				}
		}

		public static string set_avatar_key_80
		{
				get
				{
						return Get ("set_avatar_key_80");
				}
		}

		public static string set_avatar_key_81
		{
				get
				{
						return Get ("set_avatar_key_81");
				}
		}

		public static string set_avatar_key_82
		{
				get
				{
						return Get ("set_avatar_key_82");
				}
		}

		public static string set_avatar_key_83
		{
				get
				{
						return Get ("set_avatar_key_83");
				}
		}

		public static string set_avatar_key_84
		{
				get
				{
						return Get ("set_avatar_key_84");
				}
		}

		public static string set_avatar_key_85
		{
				get
				{
						return Get ("set_avatar_key_85");
				}
		}

		public static string set_avatar_key_86
		{
				get
				{
						return Get ("set_avatar_key_86");
				}
		}

		public static string set_avatar_key_87
		{
				get
				{
						return Get ("set_avatar_key_87");
				}
		}

		public static string set_avatar_key_88
		{
				get
				{
						return Get ("set_avatar_key_88");
				}
		}

		public static string set_avatar_key_89
		{
				get
				{
						return Get ("set_avatar_key_89");
				}
		}

		public static string set_avatar_key_9
		{
				get
				{
						return Get ("set_avatar_key_9");
				}
		}

		public static string set_avatar_key_90
		{
				get
				{
						return Get ("set_avatar_key_90");
				}
		}

		public static string set_avatar_key_91
		{
				get
				{
						return Get ("set_avatar_key_91");
				}
		}

		public static string set_avatar_key_92
		{
				get
				{
						return Get ("set_avatar_key_92");
				}
		}

		public static string set_avatar_key_93
		{
				get
				{
						return Get ("set_avatar_key_93");
				}
		}

		public static string set_avatar_key_94
		{
				get
				{
						return Get ("set_avatar_key_94");
				}
		}

		public static string set_avatar_key_95
		{
				get
				{
						return Get ("set_avatar_key_95");
				}
		}

		public static string set_avatar_key_96
		{
				get
				{
						return Get ("set_avatar_key_96");
				}
		}

		public static string set_avatar_key_97
		{
				get
				{
						return Get ("set_avatar_key_97");
				}
		}

		public static string set_avatar_key_98
		{
				get
				{
						return Get ("set_avatar_key_98");
				}
		}

		public static string set_avatar_key_99
		{
				get
				{
						return Get ("set_avatar_key_99");
				}
		}

		/// <summary>
		/// skill_15 sorts ahead of skill_1_ because, after "skill_1", '5' (53) is lower than '_'
		/// (95). The skill_15 series comes first, then skill_1, then skill_30.
		/// </summary>
		public static string skill_15_key_1
		{
				get
				{
						return Get ("skill_15_key_1");
				}
		}

		public static string skill_15_key_10
		{
				get
				{
						return Get ("skill_15_key_10");
				}
		}

		public static string skill_15_key_11
		{
				get
				{
						return Get ("skill_15_key_11");
				}
		}

		public static string skill_15_key_2
		{
				get
				{
						return Get ("skill_15_key_2");
				}
		}

		public static string skill_15_key_3
		{
				get
				{
						return Get ("skill_15_key_3");
				}
		}

		public static string skill_15_key_4
		{
				get
				{
						return Get ("skill_15_key_4");
				}
		}

		public static string skill_15_key_5
		{
				get
				{
						return Get ("skill_15_key_5");
				}
		}

		public static string skill_15_key_6
		{
				get
				{
						return Get ("skill_15_key_6");
				}
		}

		public static string skill_15_key_7
		{
				get
				{
						return Get ("skill_15_key_7");
				}
		}

		public static string skill_15_key_8
		{
				get
				{
						return Get ("skill_15_key_8");
				}
		}

		public static string skill_15_key_9
		{
				get
				{
						return Get ("skill_15_key_9");
				}
		}

		/// <summary>
		/// Each skill group lists its plain key series before its name_key series, since after the
		/// shared prefix 'k' sorts before 'n'. Both cover 1 to 11.
		/// </summary>
		public static string skill_15_name_key_1
		{
				get
				{
						return Get ("skill_15_name_key_1");
				}
		}

		public static string skill_15_name_key_10
		{
				get
				{
						return Get ("skill_15_name_key_10");
				}
		}

		public static string skill_15_name_key_11
		{
				get
				{
						return Get ("skill_15_name_key_11");
				}
		}

		public static string skill_15_name_key_2
		{
				get
				{
						return Get ("skill_15_name_key_2");
				}
		}

		public static string skill_15_name_key_3
		{
				get
				{
						return Get ("skill_15_name_key_3");
				}
		}

		public static string skill_15_name_key_4
		{
				get
				{
						return Get ("skill_15_name_key_4");
				}
		}

		public static string skill_15_name_key_5
		{
				get
				{
						return Get ("skill_15_name_key_5");
				}
		}

		public static string skill_15_name_key_6
		{
				get
				{
						return Get ("skill_15_name_key_6");
				}
		}

		public static string skill_15_name_key_7
		{
				get
				{
						return Get ("skill_15_name_key_7");
				}
		}

		public static string skill_15_name_key_8
		{
				get
				{
						return Get ("skill_15_name_key_8");
				}
		}

		public static string skill_15_name_key_9
		{
				get
				{
						return Get ("skill_15_name_key_9");
				}
		}

		/// <summary>
		/// The skill_1 series, for both keys and name keys, uses the same 1 to 11 range as skill_15
		/// and skill_30.
		/// </summary>
		public static string skill_1_key_1
		{
				get
				{
						return Get ("skill_1_key_1");
				}
		}

		public static string skill_1_key_10
		{
				get
				{
						return Get ("skill_1_key_10");
				}
		}

		public static string skill_1_key_11
		{
				get
				{
						return Get ("skill_1_key_11");
				}
		}

		public static string skill_1_key_2
		{
				get
				{
						return Get ("skill_1_key_2");
				}
		}

		public static string skill_1_key_3
		{
				get
				{
						return Get ("skill_1_key_3");
				}
		}

		public static string skill_1_key_4
		{
				get
				{
						return Get ("skill_1_key_4");
				}
		}

		public static string skill_1_key_5
		{
				get
				{
						return Get ("skill_1_key_5");
				}
		}

		public static string skill_1_key_6
		{
				get
				{
						return Get ("skill_1_key_6");
				}
		}

		public static string skill_1_key_7
		{
				get
				{
						return Get ("skill_1_key_7");
				}
		}

		public static string skill_1_key_8
		{
				get
				{
						return Get ("skill_1_key_8");
				}
		}

		public static string skill_1_key_9
		{
				get
				{
						return Get ("skill_1_key_9");
				}
		}

		public static string skill_1_name_key_1
		{
				get
				{
						return Get ("skill_1_name_key_1");
				}
		}

		public static string skill_1_name_key_10
		{
				get
				{
						return Get ("skill_1_name_key_10");
				}
		}

		public static string skill_1_name_key_11
		{
				get
				{
						return Get ("skill_1_name_key_11");
				}
		}

		public static string skill_1_name_key_2
		{
				get
				{
						return Get ("skill_1_name_key_2");
				}
		}

		public static string skill_1_name_key_3
		{
				get
				{
						return Get ("skill_1_name_key_3");
				}
		}

		public static string skill_1_name_key_4
		{
				get
				{
						return Get ("skill_1_name_key_4");
				}
		}

		public static string skill_1_name_key_5
		{
				get
				{
						return Get ("skill_1_name_key_5");
				}
		}

		public static string skill_1_name_key_6
		{
				get
				{
						return Get ("skill_1_name_key_6");
				}
		}

		public static string skill_1_name_key_7
		{
				get
				{
						return Get ("skill_1_name_key_7");
				}
		}

		public static string skill_1_name_key_8
		{
				get
				{
						return Get ("skill_1_name_key_8");
				}
		}

		public static string skill_1_name_key_9
		{
				get
				{
						return Get ("skill_1_name_key_9");
				}
		}

		public static string skill_30_key_1
		{
				get
				{
						return Get ("skill_30_key_1");
				}
		}

		public static string skill_30_key_10
		{
				get
				{
						return Get ("skill_30_key_10");
				}
		}

		public static string skill_30_key_11
		{
				get
				{
						return Get ("skill_30_key_11");
				}
		}

		public static string skill_30_key_2
		{
				get
				{
						return Get ("skill_30_key_2");
				}
		}

		public static string skill_30_key_3
		{
				get
				{
						return Get ("skill_30_key_3");
				}
		}

		public static string skill_30_key_4
		{
				get
				{
						return Get ("skill_30_key_4");
				}
		}

		public static string skill_30_key_5
		{
				get
				{
						return Get ("skill_30_key_5");
				}
		}

		public static string skill_30_key_6
		{
				get
				{
						return Get ("skill_30_key_6");
				}
		}

		public static string skill_30_key_7
		{
				get
				{
						return Get ("skill_30_key_7");
				}
		}

		public static string skill_30_key_8
		{
				get
				{
						return Get ("skill_30_key_8");
				}
		}

		public static string skill_30_key_9
		{
				get
				{
						return Get ("skill_30_key_9");
				}
		}

		public static string skill_30_name_key_1
		{
				get
				{
						return Get ("skill_30_name_key_1");
				}
		}

		public static string skill_30_name_key_10
		{
				get
				{
						return Get ("skill_30_name_key_10");
				}
		}

		public static string skill_30_name_key_11
		{
				get
				{
						return Get ("skill_30_name_key_11");
				}
		}

		public static string skill_30_name_key_2
		{
				get
				{
						return Get ("skill_30_name_key_2");
				}
		}

		public static string skill_30_name_key_3
		{
				get
				{
						return Get ("skill_30_name_key_3");
				}
		}

		public static string skill_30_name_key_4
		{
				get
				{
						return Get ("skill_30_name_key_4");
				}
		}

		public static string skill_30_name_key_5
		{
				get
				{
						return Get ("skill_30_name_key_5");
				}
		}

		public static string skill_30_name_key_6
		{
				get
				{
						return Get ("skill_30_name_key_6");
				}
		}

		public static string skill_30_name_key_7
		{
				get
				{
						return Get ("skill_30_name_key_7");
				}
		}

		public static string skill_30_name_key_8
		{
				get
				{
						return Get ("skill_30_name_key_8");
				}
		}

		public static string skill_30_name_key_9
		{
				get
				{
						return Get ("skill_30_name_key_9");
				}
		}

		/// <summary>
		/// The slot_machine_key series covers 1 to 10, and text order puts _10 right after _1.
		/// </summary>
		public static string slot_machine_key_1
		{
				get
				{
						return Get ("slot_machine_key_1");
				}
		}

		public static string slot_machine_key_10
		{
				get
				{
						return Get ("slot_machine_key_10");
				}
		}

		public static string slot_machine_key_2
		{
				get
				{
						return Get ("slot_machine_key_2");
				}
		}

		public static string slot_machine_key_3
		{
				get
				{
						return Get ("slot_machine_key_3");
				}
		}

		public static string slot_machine_key_4
		{
				get
				{
						return Get ("slot_machine_key_4");
				}
		}

		public static string slot_machine_key_5
		{
				get
				{
						return Get ("slot_machine_key_5");
				}
		}

		public static string slot_machine_key_6
		{
				get
				{
						return Get ("slot_machine_key_6");
				}
		}

		public static string slot_machine_key_7
		{
				get
				{
						return Get ("slot_machine_key_7");
				}
		}

		public static string slot_machine_key_8
		{
				get
				{
						return Get ("slot_machine_key_8");
				}
		}

		public static string slot_machine_key_9
		{
				get
				{
						return Get ("slot_machine_key_9");
				}
		}

		/// <summary>
		/// The stone_key series covers 1 to 10 and is ordered 1, 10, 2 through 9, like the
		/// slot_machine series.
		/// </summary>
		public static string stone_key_1
		{
				get
				{
						return Get ("stone_key_1");
				}
		}

		public static string stone_key_10
		{
				get
				{
						return Get ("stone_key_10");
				}
		}

		public static string stone_key_2
		{
				get
				{
						return Get ("stone_key_2");
				}
		}

		public static string stone_key_3
		{
				get
				{
						return Get ("stone_key_3");
				}
		}

		public static string stone_key_4
		{
				get
				{
						return Get ("stone_key_4");
				}
		}

		public static string stone_key_5
		{
				get
				{
						return Get ("stone_key_5");
				}
		}

		public static string stone_key_6
		{
				get
				{
						return Get ("stone_key_6");
				}
		}

		public static string stone_key_7
		{
				get
				{
						return Get ("stone_key_7");
				}
		}

		public static string stone_key_8
		{
				get
				{
						return Get ("stone_key_8");
				}
		}

		public static string stone_key_9
		{
				get
				{
						return Get ("stone_key_9");
				}
		}

		public static string thanhlap
		{
				get
				{
						return Get ("thanhlap");
				}
		}

		public static string thegioi
		{
				get
				{
						return Get ("thegioi");
				}
		}

		public static string timkiem
		{
				get
				{
						return Get ("timkiem");
				}
		}

		/// <summary>
		/// The tip_action_des_key series uses suffixes 1, 105, 2, 3 and 5. "105" sorts after "1"
		/// and before "2".
		/// </summary>
		public static string tip_action_des_key_1
		{
				get
				{
						return Get ("tip_action_des_key_1");
				}
		}

		public static string tip_action_des_key_105
		{
				get
				{
						return Get ("tip_action_des_key_105");
				}
		}

		public static string tip_action_des_key_2
		{
				get
				{
						return Get ("tip_action_des_key_2");
				}
		}

		public static string tip_action_des_key_3
		{
				get
				{
						return Get ("tip_action_des_key_3");
				}
		}

		public static string tip_action_des_key_5
		{
				get
				{
						return Get ("tip_action_des_key_5");
				}
		}

		/// <summary>
		/// The tip_action_name_key series uses the same suffixes as the des series just above, so
		/// each des accessor has a name accessor with the same number.
		/// </summary>
		public static string tip_action_name_key_1
		{
				get
				{
						return Get ("tip_action_name_key_1");
				}
		}

		public static string tip_action_name_key_105
		{
				get
				{
						return Get ("tip_action_name_key_105");
				}
		}

		public static string tip_action_name_key_2
		{
				get
				{
						return Get ("tip_action_name_key_2");
				}
		}

		public static string tip_action_name_key_3
		{
				get
				{
						return Get ("tip_action_name_key_3");
				}
		}

		public static string tip_action_name_key_5
		{
				get
				{
						return Get ("tip_action_name_key_5");
				}
		}

		/// <summary>
		/// The tip_key series covers 1 to 8. It follows the tip_action groups because 'a' sorts
		/// before 'k' after "tip_".
		/// </summary>
		public static string tip_key_1
		{
				get
				{
						return Get ("tip_key_1");
				}
		}

		public static string tip_key_2
		{
				get
				{
						return Get ("tip_key_2");
				}
		}

		public static string tip_key_3
		{
				get
				{
						return Get ("tip_key_3");
				}
		}

		public static string tip_key_4
		{
				get
				{
						return Get ("tip_key_4");
				}
		}

		public static string tip_key_5
		{
				get
				{
						return Get ("tip_key_5");
				}
		}

		public static string tip_key_6
		{
				get
				{
						return Get ("tip_key_6");
				}
		}

		public static string tip_key_7
		{
				get
				{
						return Get ("tip_key_7");
				}
		}

		public static string tip_key_8
		{
				get
				{
						return Get ("tip_key_8");
				}
		}

		/// <summary>
		/// ufo is the last name in ordinal order. It is a separate term from the Ufo_key series,
		/// which differs in letter case and suffix.
		/// </summary>
		public static string ufo
		{
				get
				{
						return Get ("ufo");
				}
		}
	}
}
