namespace WD_Define
{
    /// <summary>
    /// Building kinds, numbered implicitly from BT_NONE = 0; order is part of the shared code, so
    /// add new kinds just before BT_MAX.
    /// </summary>
    [System.Serializable]
	public enum BUILDING_TYPE
    {
		    #region.
		    BT_NONE = 0,            // none
		    BT_CITYHALL ,           // 본성                 A1
		    BT_GOLDMINE ,           // 골드 광산            A2
	        BT_CRYSTALMINE ,        // 수정 광산            A3
		    BT_LIBRARY ,            // 도서관               A4
		    BT_WHOLESALE_SHOP ,     // 도매상점             A5
		    BT_STOREHOUSE ,         // 창고                 A6
		    BT_BLACKSMITH ,         // 시장(대장간)         A7
		    BT_HEROTRAININGSCHOOL , // 영웅 훈련소          A8
		    BT_GUARDIAN ,           // 수호신상             A9
		    BT_DEFENCE ,            // 수비 시설            A10
		    BT_HERO_SHOP ,          // 영웅 상점            A11
		    BT_EXCHANGE ,           // 환전소               A12
		    BT_CRYSTALASSOCIATION , // 수정 연합            A13
		    BT_HEROASSOCAATION ,    // 영웅 협회            A14
		    BT_DECO ,               // 장식 건물            A15
		    BT_STATUE ,             // 석상                 A16
			BT_BARRACKS ,           // 막사                 A17
			BT_HALLOFHERO ,         // 영웅의 전당          A18
			BT_HOUSE ,              // 여관                 A19
			/// <summary>
			/// Has no A-number label, so from here the enum value runs one ahead of the label
			/// (BT_ALTAR is 21 but labelled A20).
			/// </summary>
			BT_ARCHITECTHOUSE ,     // 건축가의 집
		    BT_ALTAR,               // 제단                 A20
			BT_STATUEOFEARTHGODDESS,// 대지의 여신 석상     A21
		    BT_TREE,                // 나무                 A22
		    BT_ROCK,                // 돌                   A23 
		    BT_GIMMICK,             // 기믹                 A24
		    BT_LANTERN,             // 등불                 A25
		    BT_FATBIRD,             // 뚱뚱한 새            A26
			BT_ROCKGAINTS,          // 석상                 A27
		    BT_CRYSTALREFINERY,     // 수정 정제소          A28
		    BT_TREEOFLIFE,          // 생명의 나무          A29
		    BT_BLASTFURNACE,        // 용광로               A30
		    BT_STARPOWDER,          // 성스런 가루          A31
		    BT_CANDLE,              // 양초                 A32
		    /// <summary>
		    /// Labelled A32 like the previous entry, yet its value is one higher.
		    /// </summary>
		    BT_MOLEMACHINE,         // 두더지 기계          A32
		    BT_FAIRYFISHING,        // 정령의 낚시터        A34
		    BT_BEARAPIARY,          // 곰의 양봉장          A35
		    BT_MAGICIAN,            // 마법사               A36
		    BT_PUDDLESOUND,         // 지하수               A37
		    BT_LABORATORY,          // 연구소               A38
		    BT_CHAMBER,             // 방                   A39
		    BT_FIRECARCKER,         // 폭죽                 A40

		    BT_BUFF_SHOP,           // 버프상점             A41
		    BT_GEMSTONESHOP,        // 보석제작소           A42
		    BT_GEMSTONEMIXSHOP,     // 보석조합사무소       A43

		    BT_BOWTOWER,            // 화살타워             A44
		    BT_CANONTOWER,          // 대포타워             A45
		    BT_LIGHTNINGTOWER,      // 번개타워             A46
		    BT_MAGICCORE,           // 마법탑               A47
		    BT_MOTARTOWER,          // 박격포타워           A48

		    /// <summary>
		    /// Count of building kinds; keep last so it bounds arrays and loops.
		    /// </summary>
		    BT_MAX
		#endregion
    };
}
