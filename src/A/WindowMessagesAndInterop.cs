/*
 * Declares Win32 window and control message codes as an int enum, COM layouts for an audio client
 * and its capture service, and two byte-packed structs for native records. Nothing here calls
 * anything: the enum is compared against message ids a window procedure receives, and the
 * interfaces are cast onto native objects obtained elsewhere. Audio use runs
 * IAudioClient.Initialize, then GetService for IAudioCaptureClient, then Start, then GetBuffer and
 * ReleaseBuffer pairs. The sealed Token classes expose static readonly fields of their own type
 * that nothing assigns. Each Holder class keeps one mutable static slot shared process-wide.
 */
namespace A
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Security;
    using System.Windows.Media;
    using NAudio.CoreAudioApi;
    using NAudio.Wave;

    /// <summary>
    /// The underlying type is int and many names share a value, either as plain aliases or because
    /// control families reuse the User range. For a shared value, Enum.ToString and Enum.GetName
    /// may return any of its names. A switch cannot hold two case labels with the same value, so
    /// Destroy and HitTestCaption (both 2) can't both be cases in one switch.
    /// </summary>
    internal enum WindowMessage
    {
        /// <summary>
        /// The SystemCommand* members are wParam codes carried by the SystemCommand (274) message,
        /// not message ids. The system uses the low four bits of that wParam, so mask with 0xFFF0
        /// before comparing. For example, 61490 &amp; 0xFFF0 = 61488 (SystemCommandMaximize) and
        /// 61730 &amp; 0xFFF0 = 61728 (SystemCommandRestore).
        /// </summary>
        SystemCommandMinimize = 61472,
        SystemCommandRestore = 61728,
        /// <summary>
        /// These are the masked codes plus the caption hit-test value 2 in the low bits: 61488 + 2
        /// = 61490 and 61728 + 2 = 61730. An exact-equality test treats them as distinct from the
        /// plain maximize and restore codes.
        /// </summary>
        SystemCommandMaximizeFromCaption = 61490,
        SystemCommandRestoreFromCaption = 61730,
        /// <summary>
        /// App (32768) plus 1 and plus 2, in the range set aside for messages private to one
        /// application.
        /// </summary>
        AppPlus1 = 32769,
        AppPlus2 = 32770,
        /// <summary>
        /// A result of NonClientHitTest (132), not a message id. It equals Destroy, so logging the
        /// enum can print either name.
        /// </summary>
        HitTestCaption = 2,
        SystemCommandMaximize = 61488,
        Null = 0,
        Create = 1,
        Destroy = 2,
        Move = 3,
        Size = 5,
        Activate = 6,
        SetFocus = 7,
        KillFocus = 8,
        Enable = 10,
        SetRedraw = 11,
        SetText = 12,
        GetText = 13,
        GetTextLength = 14,
        Paint = 15,
        Close = 16,
        QueryEndSession = 17,
        QueryOpen = 19,
        EndSession = 22,
        Quit = 18,
        EraseBackground = 20,
        SystemColorChange = 21,
        ShowWindow = 24,
        /// <summary>
        /// WinIniChange and SettingChange are the same code, 26, under two names.
        /// </summary>
        WinIniChange = 26,
        SettingChange = 26,
        DevModeChange = 27,
        ActivateApp = 28,
        FontChange = 29,
        TimeChange = 30,
        CancelMode = 31,
        SetCursor = 32,
        MouseActivate = 33,
        ChildActivate = 34,
        QueueSync = 35,
        GetMinMaxInfo = 36,
        PaintIcon = 38,
        IconEraseBackground = 39,
        NextDialogControl = 40,
        SpoolerStatus = 42,
        DrawItem = 43,
        MeasureItem = 44,
        DeleteItem = 45,
        VKeyToItem = 46,
        CharToItem = 47,
        SetFont = 48,
        GetFont = 49,
        SetHotKey = 50,
        GetHotKey = 51,
        QueryDragIcon = 55,
        CompareItem = 57,
        GetObject = 61,
        Compacting = 65,
        CommNotify = 68,
        WindowPositionChanging = 70,
        WindowPositionChanged = 71,
        Power = 72,
        CopyData = 74,
        CancelJournal = 75,
        Notify = 78,
        InputLanguageChangeRequest = 80,
        InputLanguageChange = 81,
        TCard = 82,
        Help = 83,
        UserChanged = 84,
        NotifyFormat = 85,
        ContextMenu = 123,
        StyleChanging = 124,
        StyleChanged = 125,
        DisplayChange = 126,
        GetIcon = 127,
        SetIcon = 128,
        NonClientCreate = 129,
        NonClientDestroy = 130,
        NonClientCalcSize = 131,
        NonClientHitTest = 132,
        NonClientPaint = 133,
        NonClientActivate = 134,
        GetDialogCode = 135,
        SyncPaint = 136,
        NonClientMouseMove = 160,
        NonClientLeftButtonDown = 161,
        NonClientLeftButtonUp = 162,
        NonClientLeftButtonDoubleClick = 163,
        NonClientRightButtonDown = 164,
        NonClientRightButtonUp = 165,
        NonClientRightButtonDoubleClick = 166,
        NonClientMiddleButtonDown = 167,
        NonClientMiddleButtonUp = 168,
        NonClientMiddleButtonDoubleClick = 169,
        NonClientXButtonDown = 171,
        NonClientXButtonUp = 172,
        NonClientXButtonDoubleClick = 173,
        /// <summary>
        /// Shares 255 with StatusBarSimpleId, which is a status bar part index and not a message.
        /// </summary>
        Input = 255,
        /// <summary>
        /// KeyFirst and KeyLast bound an inclusive range check. 256 &lt;= m &lt;= 265 admits
        /// KeyDown through UnicodeChar. KeyLastLegacy (264) stops one short and leaves UnicodeChar
        /// out.
        /// </summary>
        KeyFirst = 256,
        KeyDown = 256,
        KeyUp = 257,
        Char = 258,
        DeadChar = 259,
        SystemKeyDown = 260,
        SystemKeyUp = 261,
        SystemChar = 262,
        SystemDeadChar = 263,
        UnicodeChar = 265,
        KeyLast = 265,
        /// <summary>
        /// A wParam value sent with UnicodeChar (265) to ask whether a window handles that message,
        /// not a message id of its own.
        /// </summary>
        UnicodeNoChar = 65535,
        KeyLastLegacy = 264,
        /// <summary>
        /// The composition messages run 269 to 271, and ImeKeyLast is an alias of ImeComposition
        /// that closes that range.
        /// </summary>
        ImeStartComposition = 269,
        ImeEndComposition = 270,
        ImeComposition = 271,
        ImeKeyLast = 271,
        InitDialog = 272,
        Command = 273,
        /// <summary>
        /// Carries the SystemCommand* codes above in its wParam; compare them only after masking
        /// the low four bits.
        /// </summary>
        SystemCommand = 274,
        Timer = 275,
        HorizontalScroll = 276,
        VerticalScroll = 277,
        InitMenu = 278,
        InitMenuPopup = 279,
        MenuSelect = 287,
        MenuChar = 288,
        EnterIdle = 289,
        MenuRightButtonUp = 290,
        MenuDrag = 291,
        MenuGetObject = 292,
        UninitMenuPopup = 293,
        MenuCommand = 294,
        ChangeUIState = 295,
        UpdateUIState = 296,
        QueryUIState = 297,
        ControlColorMessageBox = 306,
        ControlColorEdit = 307,
        ControlColorListBox = 308,
        ControlColorButton = 309,
        ControlColorDialog = 310,
        ControlColorScrollBar = 311,
        ControlColorStatic = 312,
        /// <summary>
        /// MouseFirst through MouseLast (512 to 525) includes the wheel and X-button messages.
        /// MouseLastLegacy1 (522) drops the X buttons, and MouseLastLegacy2 (521) also drops the
        /// wheel, so a range check against them misses those inputs.
        /// </summary>
        MouseFirst = 512,
        MouseMove = 512,
        LeftButtonDown = 513,
        LeftButtonUp = 514,
        LeftButtonDoubleClick = 515,
        RightButtonDown = 516,
        RightButtonUp = 517,
        RightButtonDoubleClick = 518,
        MiddleButtonDown = 519,
        MiddleButtonUp = 520,
        MiddleButtonDoubleClick = 521,
        MouseWheel = 522,
        XButtonDown = 523,
        XButtonUp = 524,
        XButtonDoubleClick = 525,
        MouseLast = 525,
        MouseLastLegacy1 = 522,
        MouseLastLegacy2 = 521,
        ParentNotify = 528,
        EnterMenuLoop = 529,
        ExitMenuLoop = 530,
        NextMenu = 531,
        Sizing = 532,
        CaptureChanged = 533,
        Moving = 534,
        PowerBroadcast = 536,
        DeviceChange = 537,
        MdiCreate = 544,
        MdiDestroy = 545,
        MdiActivate = 546,
        MdiRestore = 547,
        MdiNext = 548,
        MdiMaximize = 549,
        MdiTile = 550,
        MdiCascade = 551,
        MdiIconArrange = 552,
        MdiGetActive = 553,
        MdiSetMenu = 560,
        EnterSizeMove = 561,
        ExitSizeMove = 562,
        DropFiles = 563,
        MdiRefreshMenu = 564,
        ImeSetContext = 641,
        ImeNotify = 642,
        ImeControl = 643,
        ImeCompositionFull = 644,
        ImeSelect = 645,
        ImeChar = 646,
        ImeRequest = 648,
        ImeKeyDown = 656,
        ImeKeyUp = 657,
        MouseHover = 673,
        MouseLeave = 675,
        NonClientMouseHover = 672,
        NonClientMouseLeave = 674,
        SessionChange = 689,
        /// <summary>
        /// TabletFirst and TabletLast bound a block of 32 codes (704 to 735) rather than naming
        /// single messages.
        /// </summary>
        TabletFirst = 704,
        TabletLast = 735,
        Cut = 768,
        Copy = 769,
        Paste = 770,
        Clear = 771,
        Undo = 772,
        RenderFormat = 773,
        RenderAllFormats = 774,
        DestroyClipboard = 775,
        DrawClipboard = 776,
        PaintClipboard = 777,
        VerticalScrollClipboard = 778,
        SizeClipboard = 779,
        AskClipboardFormatName = 780,
        ChangeClipboardChain = 781,
        HorizontalScrollClipboard = 782,
        QueryNewPalette = 783,
        PaletteIsChanging = 784,
        PaletteChanged = 785,
        HotKey = 786,
        Print = 791,
        PrintClient = 792,
        AppCommand = 793,
        ThemeChanged = 794,
        /// <summary>
        /// HandheldFirst/Last, AfxFirst/Last and PenWinFirst/Last mark reserved ranges, and only
        /// their bounds are listed.
        /// </summary>
        HandheldFirst = 856,
        HandheldLast = 863,
        AfxFirst = 864,
        AfxLast = 895,
        PenWinFirst = 896,
        PenWinLast = 911,
        /// <summary>
        /// User (1024) starts the range where a code's meaning depends on the window class that
        /// receives it. The dialog, toolbar, rebar, tooltip, status bar, trackbar, up-down,
        /// progress, hot key and ComboBoxEx members below all reuse values from 1024 upward.
        /// Knowing the target window's class is the only way to tell which name applies.
        /// </summary>
        App = 32768,
        User = 1024,
        /// <summary>
        /// The edit control messages run from 176 to 217. EditSetLimitText further down reuses
        /// EditLimitText's 197.
        /// </summary>
        EditGetSelection = 176,
        EditSetSelection = 177,
        EditGetRect = 178,
        EditSetRect = 179,
        EditSetRectNoPaint = 180,
        EditScroll = 181,
        EditLineScroll = 182,
        EditScrollCaret = 183,
        EditGetModify = 184,
        EditSetModify = 185,
        EditGetLineCount = 186,
        EditLineIndex = 187,
        EditSetHandle = 188,
        EditGetHandle = 189,
        EditGetThumb = 190,
        EditLineLength = 193,
        EditReplaceSelection = 194,
        EditGetLine = 196,
        EditLimitText = 197,
        EditCanUndo = 198,
        EditUndo = 199,
        EditFormatLines = 200,
        EditLineFromChar = 201,
        EditSetTabStops = 203,
        EditSetPasswordChar = 204,
        EditEmptyUndoBuffer = 205,
        EditGetFirstVisibleLine = 206,
        EditSetReadOnly = 207,
        EditSetWordBreakProc = 208,
        EditGetWordBreakProc = 209,
        EditGetPasswordChar = 210,
        EditSetMargins = 211,
        EditGetMargins = 212,
        /// <summary>
        /// An alias of EditLimitText; both send 197.
        /// </summary>
        EditSetLimitText = 197,
        EditGetLimitText = 213,
        EditPositionFromChar = 214,
        EditCharFromPosition = 215,
        EditSetImeStatus = 216,
        EditGetImeStatus = 217,
        /// <summary>
        /// Button control messages, 240 to 247, in the fixed block that every window class shares.
        /// </summary>
        ButtonGetCheck = 240,
        ButtonSetCheck = 241,
        ButtonGetState = 242,
        ButtonSetState = 243,
        ButtonSetStyle = 244,
        ButtonClick = 245,
        ButtonGetImage = 246,
        ButtonSetImage = 247,
        StaticSetIcon = 368,
        StaticGetIcon = 369,
        StaticSetImage = 370,
        StaticGetImage = 371,
        StaticMessageMax = 372,
        /// <summary>
        /// The first member in the User range: DialogGetDefaultId (1024) has the same value as
        /// TrackbarGetPosition and User itself.
        /// </summary>
        DialogGetDefaultId = 1024,
        DialogSetDefaultId = 1025,
        DialogReposition = 1026,
        /// <summary>
        /// List box messages start at 384, and ListBoxSelectItemRangeEx (387) sits between the
        /// string messages.
        /// </summary>
        ListBoxAddString = 384,
        ListBoxInsertString = 385,
        ListBoxDeleteString = 386,
        ListBoxSelectItemRangeEx = 387,
        ListBoxResetContent = 388,
        ListBoxSetSelection = 389,
        ListBoxSetCurrentSelection = 390,
        ListBoxGetSelection = 391,
        ListBoxGetCurrentSelection = 392,
        ListBoxGetText = 393,
        ListBoxGetTextLength = 394,
        ListBoxGetCount = 395,
        ListBoxSelectString = 396,
        ListBoxDirectory = 397,
        ListBoxGetTopIndex = 398,
        ListBoxFindString = 399,
        ListBoxGetSelectionCount = 400,
        ListBoxGetSelectionItems = 401,
        ListBoxSetTabStops = 402,
        ListBoxGetHorizontalExtent = 403,
        ListBoxSetHorizontalExtent = 404,
        ListBoxSetColumnWidth = 405,
        ListBoxAddFile = 406,
        ListBoxSetTopIndex = 407,
        ListBoxGetItemRect = 408,
        ListBoxGetItemData = 409,
        ListBoxSetItemData = 410,
        ListBoxSelectItemRange = 411,
        ListBoxSetAnchorIndex = 412,
        ListBoxGetAnchorIndex = 413,
        ListBoxSetCaretIndex = 414,
        ListBoxGetCaretIndex = 415,
        ListBoxSetItemHeight = 416,
        ListBoxGetItemHeight = 417,
        ListBoxFindStringExact = 418,
        ListBoxSetLocale = 421,
        ListBoxGetLocale = 422,
        ListBoxSetCount = 423,
        ListBoxInitStorage = 424,
        ListBoxItemFromPoint = 425,
        ListBoxMultipleAddString = 433,
        ListBoxGetListBoxInfo = 434,
        /// <summary>
        /// The ListBoxMessageMax variants are upper bounds for range tests. They differ in which
        /// later messages they admit: 435 includes ListBoxGetListBoxInfo, while 424 stops at
        /// ListBoxInitStorage.
        /// </summary>
        ListBoxMessageMax = 435,
        ListBoxMessageMaxLegacy1 = 433,
        ListBoxMessageMaxLegacy2 = 432,
        ListBoxMessageMaxLegacy3 = 424,
        /// <summary>
        /// Combo box messages run 320 to 357, and the three legacy maxima below cut the range
        /// shorter in the same way as the list box bounds.
        /// </summary>
        ComboBoxGetEditSelection = 320,
        ComboBoxLimitText = 321,
        ComboBoxSetEditSelection = 322,
        ComboBoxAddString = 323,
        ComboBoxDeleteString = 324,
        ComboBoxDirectory = 325,
        ComboBoxGetCount = 326,
        ComboBoxGetCurrentSelection = 327,
        ComboBoxGetListBoxText = 328,
        ComboBoxGetListBoxTextLength = 329,
        ComboBoxInsertString = 330,
        ComboBoxResetContent = 331,
        ComboBoxFindString = 332,
        ComboBoxSelectString = 333,
        ComboBoxSetCurrentSelection = 334,
        ComboBoxShowDropDown = 335,
        ComboBoxGetItemData = 336,
        ComboBoxSetItemData = 337,
        ComboBoxGetDroppedControlRect = 338,
        ComboBoxSetItemHeight = 339,
        ComboBoxGetItemHeight = 340,
        ComboBoxSetExtendedUI = 341,
        ComboBoxGetExtendedUI = 342,
        ComboBoxGetDroppedState = 343,
        ComboBoxFindStringExact = 344,
        ComboBoxSetLocale = 345,
        ComboBoxGetLocale = 346,
        ComboBoxGetTopIndex = 347,
        ComboBoxSetTopIndex = 348,
        ComboBoxGetHorizontalExtent = 349,
        ComboBoxSetHorizontalExtent = 350,
        ComboBoxGetDroppedWidth = 351,
        ComboBoxSetDroppedWidth = 352,
        ComboBoxInitStorage = 353,
        ComboBoxMultipleAddString = 355,
        ComboBoxGetComboBoxInfo = 356,
        ComboBoxMessageMax = 357,
        ComboBoxMessageMaxLegacy1 = 355,
        ComboBoxMessageMaxLegacy2 = 354,
        ComboBoxMessageMaxLegacy3 = 347,
        /// <summary>
        /// ScrollBarSetRangeRedraw (230) is listed out of numeric order, between SetRange (226) and
        /// GetRange (227).
        /// </summary>
        ScrollBarSetPosition = 224,
        ScrollBarGetPosition = 225,
        ScrollBarSetRange = 226,
        ScrollBarSetRangeRedraw = 230,
        ScrollBarGetRange = 227,
        ScrollBarEnableArrows = 228,
        ScrollBarSetScrollInfo = 233,
        ScrollBarGetScrollInfo = 234,
        ScrollBarGetScrollBarInfo = 235,
        /// <summary>
        /// Each common control family starts a 256-wide block: 4096, 4352, 4608, 4864, 5120, 5376,
        /// 5632, 5888. A family's messages are its First value plus an offset, so
        /// HeaderGetItemCount is HeaderFirst + 0 = 4608.
        /// </summary>
        ListViewFirst = 4096,
        TreeViewFirst = 4352,
        HeaderFirst = 4608,
        TabFirst = 4864,
        PagerFirst = 5120,
        EditControlFirst = 5376,
        ButtonControlFirst = 5632,
        ComboBoxControlFirst = 5888,
        /// <summary>
        /// Messages from 8193 to 8204 are shared by every common control. Each family's
        /// SetUnicodeFormat below is 8197 and each GetUnicodeFormat is 8198, so those names are
        /// interchangeable on the wire.
        /// </summary>
        CommonControlFirst = 8192,
        CommonControlLast = 8704,
        CommonControlSetBackColor = 8193,
        CommonControlSetColorScheme = 8194,
        CommonControlGetColorScheme = 8195,
        CommonControlGetDropTarget = 8196,
        CommonControlSetUnicodeFormat = 8197,
        CommonControlGetUnicodeFormat = 8198,
        CommonControlSetVersion = 8199,
        CommonControlGetVersion = 8200,
        CommonControlSetNotifyWindow = 8201,
        CommonControlSetWindowTheme = 8203,
        CommonControlDpiScale = 8204,
        HeaderGetItemCount = 4608,
        /// <summary>
        /// Members ending in A take ANSI strings and those ending in W take UTF-16. The two are
        /// separate codes: HeaderInsertItemA is 4609 and HeaderInsertItemW is 4618. A buffer must
        /// match the encoding of the code that is sent.
        /// </summary>
        HeaderInsertItemA = 4609,
        HeaderInsertItemW = 4618,
        HeaderDeleteItem = 4610,
        HeaderGetItemA = 4611,
        HeaderGetItemW = 4619,
        HeaderSetItemA = 4612,
        HeaderSetItemW = 4620,
        HeaderLayout = 4613,
        HeaderHitTest = 4614,
        HeaderGetItemRect = 4615,
        HeaderSetImageList = 4616,
        HeaderGetImageList = 4617,
        HeaderOrderToIndex = 4623,
        HeaderCreateDragImage = 4624,
        HeaderGetOrderArray = 4625,
        HeaderSetOrderArray = 4626,
        HeaderSetHotDivider = 4627,
        HeaderSetBitmapMargin = 4628,
        HeaderGetBitmapMargin = 4629,
        /// <summary>
        /// The same value as CommonControlSetUnicodeFormat (8197). It is listed under the header
        /// family only as a name.
        /// </summary>
        HeaderSetUnicodeFormat = 8197,
        HeaderGetUnicodeFormat = 8198,
        HeaderSetFilterChangeTimeout = 4630,
        HeaderEditFilter = 4631,
        HeaderClearFilter = 4632,
        /// <summary>
        /// Toolbar messages start at 1025, the same value as DialogSetDefaultId, RebarInsertBandA,
        /// ToolTipActivate and others. The receiving window's class decides which meaning applies.
        /// </summary>
        ToolbarEnableButton = 1025,
        ToolbarCheckButton = 1026,
        ToolbarPressButton = 1027,
        ToolbarHideButton = 1028,
        ToolbarIndeterminate = 1029,
        ToolbarMarkButton = 1030,
        ToolbarIsButtonEnabled = 1033,
        ToolbarIsButtonChecked = 1034,
        ToolbarIsButtonPressed = 1035,
        ToolbarIsButtonHidden = 1036,
        ToolbarIsButtonIndeterminate = 1037,
        ToolbarIsButtonHighlighted = 1038,
        ToolbarSetState = 1041,
        ToolbarGetState = 1042,
        ToolbarAddBitmap = 1043,
        ToolbarAddButtonsA = 1044,
        ToolbarInsertButtonA = 1045,
        /// <summary>
        /// The unsuffixed ToolbarAddButtons and ToolbarInsertButton carry the A values (1044 and
        /// 1045). The W forms are ToolbarAddButtonsW (1092) and ToolbarInsertButtonW (1091).
        /// </summary>
        ToolbarAddButtons = 1044,
        ToolbarInsertButton = 1045,
        ToolbarDeleteButton = 1046,
        ToolbarGetButton = 1047,
        ToolbarButtonCount = 1048,
        ToolbarCommandToIndex = 1049,
        ToolbarSaveRestoreA = 1050,
        /// <summary>
        /// The W form of save/restore jumps to 1100, far from its A form at 1050. Pairs are not a
        /// fixed offset apart.
        /// </summary>
        ToolbarSaveRestoreW = 1100,
        ToolbarCustomize = 1051,
        ToolbarAddStringA = 1052,
        ToolbarAddStringW = 1101,
        ToolbarGetItemRect = 1053,
        ToolbarButtonStructSize = 1054,
        ToolbarSetButtonSize = 1055,
        ToolbarSetBitmapSize = 1056,
        ToolbarAutoSize = 1057,
        ToolbarGetToolTips = 1059,
        ToolbarSetToolTips = 1060,
        ToolbarSetParent = 1061,
        ToolbarSetRows = 1063,
        ToolbarGetRows = 1064,
        ToolbarSetCommandId = 1066,
        ToolbarChangeBitmap = 1067,
        ToolbarGetBitmap = 1068,
        ToolbarGetButtonTextA = 1069,
        ToolbarGetButtonTextW = 1099,
        ToolbarReplaceBitmap = 1070,
        ToolbarSetIndent = 1071,
        ToolbarSetImageList = 1072,
        ToolbarGetImageList = 1073,
        ToolbarLoadImages = 1074,
        ToolbarGetRect = 1075,
        ToolbarSetHotImageList = 1076,
        ToolbarGetHotImageList = 1077,
        ToolbarSetDisabledImageList = 1078,
        ToolbarGetDisabledImageList = 1079,
        ToolbarSetStyle = 1080,
        ToolbarGetStyle = 1081,
        ToolbarGetButtonSize = 1082,
        ToolbarSetButtonWidth = 1083,
        ToolbarSetMaxTextRows = 1084,
        ToolbarGetTextRows = 1085,
        ToolbarGetObject = 1086,
        ToolbarGetHotItem = 1095,
        ToolbarSetHotItem = 1096,
        ToolbarSetAnchorHighlight = 1097,
        ToolbarGetAnchorHighlight = 1098,
        ToolbarMapAcceleratorA = 1102,
        ToolbarGetInsertMark = 1103,
        ToolbarSetInsertMark = 1104,
        ToolbarInsertMarkHitTest = 1105,
        ToolbarMoveButton = 1106,
        ToolbarGetMaxSize = 1107,
        ToolbarSetExtendedStyle = 1108,
        ToolbarGetExtendedStyle = 1109,
        ToolbarGetPadding = 1110,
        ToolbarSetPadding = 1111,
        ToolbarSetInsertMarkColor = 1112,
        ToolbarGetInsertMarkColor = 1113,
        /// <summary>
        /// Aliases of the shared common-control codes 8194 and 8195, not toolbar-specific values.
        /// </summary>
        ToolbarSetColorScheme = 8194,
        ToolbarGetColorScheme = 8195,
        ToolbarSetUnicodeFormat = 8197,
        ToolbarGetUnicodeFormat = 8198,
        ToolbarMapAcceleratorW = 1114,
        ToolbarGetBitmapFlags = 1065,
        ToolbarGetButtonInfoW = 1087,
        ToolbarSetButtonInfoW = 1088,
        ToolbarGetButtonInfoA = 1089,
        ToolbarSetButtonInfoA = 1090,
        ToolbarInsertButtonW = 1091,
        ToolbarAddButtonsW = 1092,
        ToolbarHitTest = 1093,
        ToolbarSetDrawTextFlags = 1094,
        ToolbarGetStringW = 1115,
        ToolbarGetStringA = 1116,
        ToolbarGetMetrics = 1125,
        ToolbarSetMetrics = 1126,
        ToolbarSetWindowTheme = 8203,
        /// <summary>
        /// Rebar messages also start at 1025, and the shared common-control codes appear among
        /// them: RebarGetDropTarget uses 8196.
        /// </summary>
        RebarInsertBandA = 1025,
        RebarDeleteBand = 1026,
        RebarGetBarInfo = 1027,
        RebarSetBarInfo = 1028,
        RebarGetBandInfoLegacy = 1029,
        RebarSetBandInfoA = 1030,
        RebarSetParent = 1031,
        RebarHitTest = 1032,
        RebarGetRect = 1033,
        RebarInsertBandW = 1034,
        RebarSetBandInfoW = 1035,
        RebarGetBandCount = 1036,
        RebarGetRowCount = 1037,
        RebarGetRowHeight = 1038,
        RebarIdToIndex = 1040,
        RebarGetToolTips = 1041,
        RebarSetToolTips = 1042,
        RebarSetBackColor = 1043,
        RebarGetBackColor = 1044,
        RebarSetTextColor = 1045,
        RebarGetTextColor = 1046,
        RebarSizeToRect = 1047,
        RebarSetColorScheme = 8194,
        RebarGetColorScheme = 8195,
        RebarBeginDrag = 1048,
        RebarEndDrag = 1049,
        RebarDragMove = 1050,
        RebarGetBarHeight = 1051,
        RebarGetBandInfoW = 1052,
        RebarGetBandInfoA = 1053,
        RebarMinimizeBand = 1054,
        RebarMaximizeBand = 1055,
        RebarGetDropTarget = 8196,
        RebarGetBandBorders = 1058,
        RebarShowBand = 1059,
        RebarSetPalette = 1061,
        RebarGetPalette = 1062,
        RebarMoveBand = 1063,
        RebarSetUnicodeFormat = 8197,
        RebarGetUnicodeFormat = 8198,
        RebarGetBandMargins = 1064,
        RebarSetWindowTheme = 8203,
        RebarPushChevron = 1067,
        /// <summary>
        /// In the tooltip A/W pairs the gap between forms varies: AddTool goes from 1028 to 1074,
        /// which is 46, but GetToolInfo goes from 1032 to 1077, which is 45. Look each W code up by
        /// name rather than computing it.
        /// </summary>
        ToolTipActivate = 1025,
        ToolTipSetDelayTime = 1027,
        ToolTipAddToolA = 1028,
        ToolTipAddToolW = 1074,
        ToolTipDeleteToolA = 1029,
        ToolTipDeleteToolW = 1075,
        ToolTipNewToolRectA = 1030,
        ToolTipNewToolRectW = 1076,
        ToolTipRelayEvent = 1031,
        ToolTipGetToolInfoA = 1032,
        ToolTipGetToolInfoW = 1077,
        ToolTipSetToolInfoA = 1033,
        ToolTipSetToolInfoW = 1078,
        ToolTipHitTestA = 1034,
        ToolTipHitTestW = 1079,
        ToolTipGetTextA = 1035,
        ToolTipGetTextW = 1080,
        ToolTipUpdateTipTextA = 1036,
        ToolTipUpdateTipTextW = 1081,
        ToolTipGetToolCount = 1037,
        ToolTipEnumToolsA = 1038,
        ToolTipEnumToolsW = 1082,
        ToolTipGetCurrentToolA = 1039,
        ToolTipGetCurrentToolW = 1083,
        ToolTipWindowFromPoint = 1040,
        ToolTipTrackActivate = 1041,
        ToolTipTrackPosition = 1042,
        ToolTipSetTipBackColor = 1043,
        ToolTipSetTipTextColor = 1044,
        ToolTipGetDelayTime = 1045,
        ToolTipGetTipBackColor = 1046,
        ToolTipGetTipTextColor = 1047,
        ToolTipSetMaxTipWidth = 1048,
        ToolTipGetMaxTipWidth = 1049,
        ToolTipSetMargin = 1050,
        ToolTipGetMargin = 1051,
        ToolTipPop = 1052,
        ToolTipUpdate = 1053,
        ToolTipGetBubbleSize = 1054,
        ToolTipAdjustRect = 1055,
        ToolTipSetTitleA = 1056,
        ToolTipSetTitleW = 1057,
        ToolTipPopup = 1058,
        ToolTipGetTitle = 1059,
        ToolTipSetWindowTheme = 8203,
        /// <summary>
        /// The status bar SetText and GetText pairs interleave with other messages:
        /// StatusBarSetTextW is 1035 while StatusBarGetTextW is 1037.
        /// </summary>
        StatusBarSetTextA = 1025,
        StatusBarSetTextW = 1035,
        StatusBarGetTextA = 1026,
        StatusBarGetTextW = 1037,
        StatusBarGetTextLengthA = 1027,
        StatusBarGetTextLengthW = 1036,
        StatusBarSetParts = 1028,
        StatusBarGetParts = 1030,
        StatusBarGetBorders = 1031,
        StatusBarSetMinHeight = 1032,
        StatusBarSimple = 1033,
        StatusBarGetRect = 1034,
        StatusBarIsSimple = 1038,
        StatusBarSetIcon = 1039,
        StatusBarSetTipTextA = 1040,
        StatusBarSetTipTextW = 1041,
        StatusBarGetTipTextA = 1042,
        StatusBarGetTipTextW = 1043,
        StatusBarGetIcon = 1044,
        StatusBarSetUnicodeFormat = 8197,
        StatusBarGetUnicodeFormat = 8198,
        StatusBarSetBackColor = 8193,
        /// <summary>
        /// A part index, not a message. It is passed in place of a part number to address the
        /// single part shown in simple mode, and it equals Input (255).
        /// </summary>
        StatusBarSimpleId = 255,
        /// <summary>
        /// Trackbar codes begin at User itself (1024), one lower than most other control families.
        /// </summary>
        TrackbarGetPosition = 1024,
        TrackbarGetRangeMin = 1025,
        TrackbarGetRangeMax = 1026,
        TrackbarGetTick = 1027,
        TrackbarSetTick = 1028,
        TrackbarSetPosition = 1029,
        TrackbarSetRange = 1030,
        TrackbarSetRangeMin = 1031,
        TrackbarSetRangeMax = 1032,
        TrackbarClearTicks = 1033,
        TrackbarSetSelection = 1034,
        TrackbarSetSelectionStart = 1035,
        TrackbarSetSelectionEnd = 1036,
        TrackbarGetTickPointer = 1038,
        TrackbarGetTickPosition = 1039,
        TrackbarGetTickCount = 1040,
        TrackbarGetSelectionStart = 1041,
        TrackbarGetSelectionEnd = 1042,
        TrackbarClearSelection = 1043,
        TrackbarSetTickFrequency = 1044,
        TrackbarSetPageSize = 1045,
        TrackbarGetPageSize = 1046,
        TrackbarSetLineSize = 1047,
        TrackbarGetLineSize = 1048,
        TrackbarGetThumbRect = 1049,
        TrackbarGetChannelRect = 1050,
        TrackbarSetThumbLength = 1051,
        TrackbarGetThumbLength = 1052,
        TrackbarSetToolTips = 1053,
        TrackbarGetToolTips = 1054,
        TrackbarSetTipSide = 1055,
        TrackbarSetBuddy = 1056,
        TrackbarGetBuddy = 1057,
        TrackbarSetUnicodeFormat = 8197,
        TrackbarGetUnicodeFormat = 8198,
        DragListBeginDrag = 1157,
        DragListDragging = 1158,
        DragListDropped = 1159,
        DragListCancelDrag = 1160,
        /// <summary>
        /// UpDownSetRange packs minimum and maximum into the two 16-bit halves of lParam, which
        /// limits both to 16 bits. The Range32 and Position32 forms take full 32-bit values.
        /// </summary>
        UpDownSetRange = 1125,
        UpDownGetRange = 1126,
        UpDownSetPosition = 1127,
        UpDownGetPosition = 1128,
        UpDownSetBuddy = 1129,
        UpDownGetBuddy = 1130,
        UpDownSetAcceleration = 1131,
        UpDownGetAcceleration = 1132,
        UpDownSetBase = 1133,
        UpDownGetBase = 1134,
        UpDownSetRange32 = 1135,
        UpDownGetRange32 = 1136,
        UpDownSetUnicodeFormat = 8197,
        UpDownGetUnicodeFormat = 8198,
        UpDownSetPosition32 = 1137,
        UpDownGetPosition32 = 1138,
        /// <summary>
        /// ProgressSetRange likewise packs two 16-bit bounds into lParam. ProgressSetRange32 (1030)
        /// takes them as separate full ints, and ProgressSetBackColor reuses the shared 8193.
        /// </summary>
        ProgressSetRange = 1025,
        ProgressSetPosition = 1026,
        ProgressDeltaPosition = 1027,
        ProgressSetStep = 1028,
        ProgressStepIt = 1029,
        ProgressSetRange32 = 1030,
        ProgressGetRange = 1031,
        ProgressGetPosition = 1032,
        ProgressSetBarColor = 1033,
        ProgressSetBackColor = 8193,
        HotKeyControlSetHotKey = 1025,
        HotKeyControlGetHotKey = 1026,
        HotKeyControlSetRules = 1027,
        /// <summary>
        /// List view codes sit at ListViewFirst (4096) plus an offset. W forms sit higher in the
        /// block: ListViewGetItemW is 4096 + 75 = 4171, while the A form is 4101.
        /// </summary>
        ListViewSetUnicodeFormat = 8197,
        ListViewGetUnicodeFormat = 8198,
        ListViewGetBackColor = 4096,
        ListViewSetBackColor = 4097,
        ListViewGetImageList = 4098,
        ListViewSetImageList = 4099,
        ListViewGetItemCount = 4100,
        ListViewGetItemA = 4101,
        ListViewGetItemW = 4171,
        ListViewSetItemA = 4102,
        ListViewSetItemW = 4172,
        ListViewInsertItemA = 4103,
        ListViewInsertItemW = 4173,
        ListViewDeleteItem = 4104,
        ListViewDeleteAllItems = 4105,
        ListViewGetCallbackMask = 4106,
        ListViewSetCallbackMask = 4107,
        ListViewFindItemA = 4109,
        ListViewFindItemW = 4179,
        ListViewGetItemRect = 4110,
        ListViewSetItemPosition = 4111,
        ListViewGetItemPosition = 4112,
        ListViewGetStringWidthA = 4113,
        ListViewGetStringWidthW = 4183,
        ListViewHitTest = 4114,
        ListViewEnsureVisible = 4115,
        ListViewScroll = 4116,
        ListViewRedrawItems = 4117,
        ListViewArrange = 4118,
        ListViewEditLabelA = 4119,
        ListViewEditLabelW = 4214,
        ListViewGetEditControl = 4120,
        ListViewGetColumnA = 4121,
        ListViewGetColumnW = 4191,
        ListViewSetColumnA = 4122,
        ListViewSetColumnW = 4192,
        ListViewInsertColumnA = 4123,
        ListViewInsertColumnW = 4193,
        ListViewDeleteColumn = 4124,
        ListViewGetColumnWidth = 4125,
        ListViewSetColumnWidth = 4126,
        ListViewCreateDragImage = 4129,
        ListViewGetViewRect = 4130,
        ListViewGetTextColor = 4131,
        ListViewSetTextColor = 4132,
        ListViewGetTextBackColor = 4133,
        ListViewSetTextBackColor = 4134,
        ListViewGetTopIndex = 4135,
        ListViewGetCountPerPage = 4136,
        ListViewGetOrigin = 4137,
        ListViewUpdate = 4138,
        ListViewSetItemState = 4139,
        ListViewGetItemState = 4140,
        ListViewGetItemTextA = 4141,
        ListViewGetItemTextW = 4211,
        ListViewSetItemTextA = 4142,
        ListViewSetItemTextW = 4212,
        ListViewSetItemCount = 4143,
        ListViewSortItems = 4144,
        ListViewSetItemPosition32 = 4145,
        ListViewGetSelectedCount = 4146,
        ListViewGetItemSpacing = 4147,
        ListViewGetSearchStringA = 4148,
        ListViewGetSearchStringW = 4213,
        ListViewSetIconSpacing = 4149,
        ListViewSetExtendedStyle = 4150,
        ListViewGetExtendedStyle = 4151,
        ListViewGetSubItemRect = 4152,
        ListViewSubItemHitTest = 4153,
        ListViewSetColumnOrderArray = 4154,
        ListViewGetColumnOrderArray = 4155,
        ListViewSetHotItem = 4156,
        ListViewGetHotItem = 4157,
        ListViewSetHotCursor = 4158,
        ListViewGetHotCursor = 4159,
        ListViewApproximateViewRect = 4160,
        ListViewSetWorkAreas = 4161,
        ListViewGetWorkAreas = 4166,
        ListViewGetNumberOfWorkAreas = 4169,
        ListViewGetSelectionMark = 4162,
        ListViewSetSelectionMark = 4163,
        ListViewSetHoverTime = 4167,
        ListViewGetHoverTime = 4168,
        ListViewSetToolTips = 4170,
        ListViewGetToolTips = 4174,
        ListViewSortItemsEx = 4177,
        ListViewSetBackImageA = 4164,
        ListViewSetBackImageW = 4234,
        ListViewGetBackImageA = 4165,
        ListViewGetBackImageW = 4235,
        ListViewSetSelectedColumn = 4236,
        ListViewSetTileWidth = 4237,
        ListViewSetView = 4238,
        ListViewGetView = 4239,
        ListViewInsertGroup = 4241,
        ListViewSetGroupInfo = 4243,
        ListViewGetGroupInfo = 4245,
        ListViewRemoveGroup = 4246,
        ListViewMoveGroup = 4247,
        ListViewMoveItemToGroup = 4250,
        ListViewSetGroupMetrics = 4251,
        ListViewGetGroupMetrics = 4252,
        ListViewEnableGroupView = 4253,
        ListViewSortGroups = 4254,
        ListViewInsertGroupSorted = 4255,
        ListViewRemoveAllGroups = 4256,
        ListViewHasGroup = 4257,
        ListViewSetTileViewInfo = 4258,
        ListViewGetTileViewInfo = 4259,
        ListViewSetTileInfo = 4260,
        ListViewGetTileInfo = 4261,
        ListViewSetInsertMark = 4262,
        ListViewGetInsertMark = 4263,
        ListViewInsertMarkHitTest = 4264,
        ListViewGetInsertMarkRect = 4265,
        ListViewSetInsertMarkColor = 4266,
        ListViewGetInsertMarkColor = 4267,
        ListViewSetInfoTip = 4269,
        ListViewGetSelectedColumn = 4270,
        ListViewIsGroupViewEnabled = 4271,
        ListViewGetOutlineColor = 4272,
        ListViewSetOutlineColor = 4273,
        ListViewCancelEditLabel = 4275,
        ListViewMapIndexToId = 4276,
        ListViewMapIdToIndex = 4277,
        /// <summary>
        /// Tree view codes are TreeViewFirst (4352) plus an offset, with the same kind of separate
        /// A and W codes.
        /// </summary>
        TreeViewInsertItemA = 4352,
        TreeViewInsertItemW = 4402,
        TreeViewDeleteItem = 4353,
        TreeViewExpand = 4354,
        TreeViewGetItemRect = 4356,
        TreeViewGetCount = 4357,
        TreeViewGetIndent = 4358,
        TreeViewSetIndent = 4359,
        TreeViewGetImageList = 4360,
        TreeViewSetImageList = 4361,
        TreeViewGetNextItem = 4362,
        TreeViewSelectItem = 4363,
        TreeViewGetItemA = 4364,
        TreeViewGetItemW = 4414,
        TreeViewSetItemA = 4365,
        TreeViewSetItemW = 4415,
        TreeViewEditLabelA = 4366,
        TreeViewEditLabelW = 4417,
        TreeViewGetEditControl = 4367,
        TreeViewGetVisibleCount = 4368,
        TreeViewHitTest = 4369,
        TreeViewCreateDragImage = 4370,
        TreeViewSortChildren = 4371,
        TreeViewEnsureVisible = 4372,
        TreeViewSortChildrenCallback = 4373,
        TreeViewEndEditLabelNow = 4374,
        TreeViewGetSearchStringA = 4375,
        TreeViewGetSearchStringW = 4416,
        TreeViewSetToolTips = 4376,
        TreeViewGetToolTips = 4377,
        TreeViewSetInsertMark = 4378,
        TreeViewSetUnicodeFormat = 8197,
        TreeViewGetUnicodeFormat = 8198,
        TreeViewSetItemHeight = 4379,
        TreeViewGetItemHeight = 4380,
        TreeViewSetBackColor = 4381,
        TreeViewSetTextColor = 4382,
        TreeViewGetBackColor = 4383,
        TreeViewGetTextColor = 4384,
        TreeViewSetScrollTime = 4385,
        TreeViewGetScrollTime = 4386,
        TreeViewSetInsertMarkColor = 4389,
        TreeViewGetInsertMarkColor = 4390,
        TreeViewGetItemState = 4391,
        TreeViewSetLineColor = 4392,
        TreeViewGetLineColor = 4393,
        TreeViewMapAccessibleIdToItem = 4394,
        TreeViewMapItemToAccessibleId = 4395,
        /// <summary>
        /// ComboBoxExDeleteItem reuses the plain combo box value 324. ComboBoxExGetExtendedStyle
        /// and ComboBoxExGetExStyle are both 1033, but the two setters differ: 1038 and 1032.
        /// </summary>
        ComboBoxExInsertItemA = 1025,
        ComboBoxExSetImageList = 1026,
        ComboBoxExGetImageList = 1027,
        ComboBoxExGetItemA = 1028,
        ComboBoxExSetItemA = 1029,
        ComboBoxExDeleteItem = 324,
        ComboBoxExGetComboControl = 1030,
        ComboBoxExGetEditControl = 1031,
        ComboBoxExSetExtendedStyle = 1038,
        ComboBoxExGetExtendedStyle = 1033,
        ComboBoxExSetUnicodeFormat = 8197,
        ComboBoxExGetUnicodeFormat = 8198,
        ComboBoxExSetExStyle = 1032,
        ComboBoxExGetExStyle = 1033,
        ComboBoxExHasEditChanged = 1034,
        ComboBoxExInsertItemW = 1035,
        ComboBoxExSetItemW = 1036,
        ComboBoxExGetItemW = 1037,
        TabGetImageList = 4866,
        TabSetImageList = 4867,
        TabGetItemCount = 4868,
        TabGetItemA = 4869,
        TabGetItemW = 4924,
        TabSetItemA = 4870,
        TabSetItemW = 4925,
        TabInsertItemA = 4871,
        TabInsertItemW = 4926,
        TabDeleteItem = 4872,
        TabDeleteAllItems = 4873,
        TabGetItemRect = 4874,
        TabGetCurrentSelection = 4875,
        TabSetCurrentSelection = 4876,
        TabHitTest = 4877,
        TabSetItemExtra = 4878,
        TabAdjustRect = 4904,
        TabSetItemSize = 4905,
        TabRemoveImage = 4906,
        TabSetPadding = 4907,
        TabGetRowCount = 4908,
        TabGetToolTips = 4909,
        TabSetToolTips = 4910,
        TabGetCurrentFocus = 4911,
        TabSetCurrentFocus = 4912,
        TabSetMinTabWidth = 4913,
        TabDeselectAll = 4914,
        TabHighlightItem = 4915,
        TabSetExtendedStyle = 4916,
        TabGetExtendedStyle = 4917,
        TabSetUnicodeFormat = 8197,
        TabGetUnicodeFormat = 8198,
        /// <summary>
        /// AnimateOpenW (1127) equals UpDownSetPosition, another User-range collision that the
        /// target window's class resolves.
        /// </summary>
        AnimateOpenA = 1124,
        AnimateOpenW = 1127,
        AnimatePlay = 1125,
        AnimateStop = 1126,
        /// <summary>
        /// MonthCalendarFirst and DateTimeFirst both equal ListViewFirst (4096).
        /// MonthCalendarGetCurrentSelection therefore has the same code as ListViewSetBackColor
        /// (4097).
        /// </summary>
        MonthCalendarFirst = 4096,
        MonthCalendarGetCurrentSelection = 4097,
        MonthCalendarSetCurrentSelection = 4098,
        MonthCalendarGetMaxSelectionCount = 4099,
        MonthCalendarSetMaxSelectionCount = 4100,
        MonthCalendarGetSelectionRange = 4101,
        MonthCalendarSetSelectionRange = 4102,
        MonthCalendarGetMonthRange = 4103,
        MonthCalendarSetDayState = 4104,
        MonthCalendarGetMinRequiredRect = 4105,
        MonthCalendarSetColor = 4106,
        MonthCalendarGetColor = 4107,
        MonthCalendarSetToday = 4108,
        MonthCalendarGetToday = 4109,
        MonthCalendarHitTest = 4110,
        MonthCalendarSetFirstDayOfWeek = 4111,
        MonthCalendarGetFirstDayOfWeek = 4112,
        MonthCalendarGetRange = 4113,
        MonthCalendarSetRange = 4114,
        MonthCalendarGetMonthDelta = 4115,
        MonthCalendarSetMonthDelta = 4116,
        MonthCalendarGetMaxTodayWidth = 4117,
        MonthCalendarSetUnicodeFormat = 8197,
        MonthCalendarGetUnicodeFormat = 8198,
        DateTimeFirst = 4096,
        DateTimeGetSystemTime = 4097,
        DateTimeSetSystemTime = 4098,
        DateTimeGetRange = 4099,
        DateTimeSetRange = 4100,
        DateTimeSetFormatA = 4101,
        DateTimeSetFormatW = 4146,
        DateTimeSetCalendarColor = 4102,
        DateTimeGetCalendarColor = 4103,
        DateTimeGetMonthCalendar = 4104,
        DateTimeSetCalendarFont = 4105,
        DateTimeGetCalendarFont = 4106,
        /// <summary>
        /// Pager messages are PagerFirst (5120) plus 1 to 12, and PagerGetDropTarget reuses the
        /// shared 8196.
        /// </summary>
        PagerSetChild = 5121,
        PagerRecalcSize = 5122,
        PagerForwardMouse = 5123,
        PagerSetBackColor = 5124,
        PagerGetBackColor = 5125,
        PagerSetBorder = 5126,
        PagerGetBorder = 5127,
        PagerSetPosition = 5128,
        PagerGetPosition = 5129,
        PagerSetButtonSize = 5130,
        PagerGetButtonSize = 5131,
        PagerGetButtonState = 5132,
        PagerGetDropTarget = 8196,
        /// <summary>
        /// ButtonControlFirst (5632) plus 1 to 5. These are separate from the classic button
        /// messages at 240 to 247.
        /// </summary>
        ButtonGetIdealSize = 5633,
        ButtonSetImageList = 5634,
        ButtonGetImageList = 5635,
        ButtonSetTextMargin = 5636,
        ButtonGetTextMargin = 5637,
        /// <summary>
        /// EditControlFirst (5376) plus 1 to 4; the plain edit messages sit at 176 to 217.
        /// </summary>
        EditSetCueBanner = 5377,
        EditGetCueBanner = 5378,
        EditShowBalloonTip = 5379,
        EditHideBalloonTip = 5380,
        /// <summary>
        /// ComboBoxControlFirst (5888) plus 1 and 2.
        /// </summary>
        ComboBoxSetMinVisible = 5889,
        ComboBoxGetMinVisible = 5890,
        /// <summary>
        /// A four-code block from 1792 to 1795, which lies inside the User range.
        /// </summary>
        LinkHitTest = 1792,
        LinkGetIdealHeight = 1793,
        LinkSetItem = 1794,
        LinkGetItem = 1795,
        /// <summary>
        /// User (1024) plus 2 to 5. UserPlus2 (1026) has the same value as DialogReposition,
        /// ToolbarCheckButton and others.
        /// </summary>
        UserPlus2 = 1026,
        UserPlus3 = 1027,
        UserPlus4 = 1028,
        UserPlus5 = 1029,
        /// <summary>
        /// These members are used only by value. The underlying int lets CustomCode8 (133379) fit
        /// even though it is above 65535, and a cast of such a value to a 16-bit type would cut it.
        /// </summary>
        CustomCode1 = 49286,
        CustomCode2 = 45571,
        CustomCode3 = 45827,
        CustomCode4 = 46083,
        CustomCode5 = 39939,
        CustomCode6 = 40195,
        CustomCode7 = 9221,
        CustomCode8 = 133379,
        CustomCode9 = 19459,
        CustomCode10 = 9987,
        CustomCode11 = 9219,
        CustomCode12 = 23555,
        CustomCode13 = 23299
    }

    /// <summary>
    /// A sealed type with no instance members whose two static fields have its own type. No
    /// initializer or static constructor assigns them, so both read as null and Instance ==
    /// Alternate is true. Because nothing can derive from a sealed class, protected internal grants
    /// the same reach as internal here.
    /// </summary>
    internal sealed class Token01
    {
        protected internal static readonly Token01 Instance;
        internal static readonly Token01 Alternate;
    }

    internal sealed class Token02
    {
        internal static readonly Token02 Instance;
    }

    internal sealed class Token03
    {
        internal static readonly Token03 Instance;
    }

    internal sealed class Token04
    {
        internal static readonly Token04 Instance;
    }

    internal sealed class Token05
    {
        internal static readonly Token05 Instance;
    }

    /// <summary>
    /// The access modifiers are in the reverse order from Token01, but both fields still hold null
    /// and reach the same code.
    /// </summary>
    internal sealed class Token06
    {
        internal static readonly Token06 Instance;
        protected internal static readonly Token06 Alternate;
    }

    internal sealed class Token07
    {
        internal static readonly Token07 Instance;
    }

    internal sealed class Token08
    {
        protected internal static readonly Token08 Instance;
    }

    internal sealed class Token09
    {
        protected internal static readonly Token09 Instance;
    }

    internal sealed class Token10
    {
        internal static readonly Token10 Instance;
    }

    internal sealed class Token11
    {
        internal static readonly Token11 Instance;
    }

    internal sealed class Token12
    {
        protected internal static readonly Token12 Instance;
    }

    internal sealed class Token13
    {
        internal static readonly Token13 Instance;
    }

    /// <summary>
    /// One string slot shared by all code in the process, null until something stores a value. A
    /// store replaces the reference in one step, and strings are immutable, so a reader sees either
    /// the old text or the new text. There is no lock, so two writers can overwrite each other.
    /// </summary>
    internal sealed class TextHolder
    {
        internal static string Value;
    }

    internal sealed class Token14
    {
        internal static readonly Token14 Instance;
    }

    internal sealed class Token15
    {
        internal static readonly Token15 Instance;
    }

    /// <summary>
    /// One shared slot of type AE that starts at AE's default value. Every reader and writer in the
    /// process sees the same field.
    /// </summary>
    internal sealed class AeHolder
    {
        internal static AE Value;
    }

    internal sealed class Token16
    {
        protected internal static readonly Token16 Instance;
    }

    internal sealed class Token17
    {
        internal static readonly Token17 Instance;
    }

    /// <summary>
    /// Holds a MediaFoundation property store interface. While the field refers to the wrapper, the
    /// wrapper stays reachable and the native object behind it is not released through collection.
    /// Storing null or releasing it explicitly is what lets it go.
    /// </summary>
    internal sealed class PropertyStoreHolder
    {
        internal static MediaFoundation.Misc.IPropertyStore Value;
    }

    internal sealed class Token18
    {
        protected internal static readonly Token18 Instance;
    }

    internal sealed class Token19
    {
        internal static readonly Token19 Instance;
    }

    internal sealed class Token20
    {
        internal static readonly Token20 Instance;
    }

    internal sealed class Token21
    {
        internal static readonly Token21 Instance;
    }

    internal sealed class Token22
    {
        protected internal static readonly Token22 Instance;
    }

    internal sealed class Token23
    {
        internal static readonly Token23 Instance;
    }

    /// <summary>
    /// The capture service handed out by IAudioClient.GetService after Initialize. A typical loop
    /// calls GetNextPacketSize and, while it returns a nonzero count, calls GetBuffer, copies
    /// frames × BlockAlign bytes, and calls ReleaseBuffer. For example, 480 frames of 32-bit float
    /// stereo (BlockAlign 8) is 3840 bytes.
    /// </summary>
    [Guid("C8ADBD64-E71E-48a0-A4DE-185C395CD317")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    internal interface IAudioCaptureClient
    {
        /// <summary>
        /// dataBuffer is valid only until the matching ReleaseBuffer. When bufferFlags includes the
        /// silent flag, the data should be treated as zeros whatever the buffer holds.
        /// devicePosition counts frames.
        /// </summary>
        int GetBuffer(out IntPtr dataBuffer, out int framesToRead, out AudioClientBufferFlags bufferFlags, out long devicePosition, out long performanceCounterPosition);

        /// <summary>
        /// Call once after each successful GetBuffer, passing the full framesToRead from that call
        /// or 0. A second GetBuffer before this release is rejected.
        /// </summary>
        int ReleaseBuffer(int framesRead);

        /// <summary>
        /// Reports the frame count of the next packet, and 0 means nothing is waiting yet.
        /// </summary>
        int GetNextPacketSize(out int framesInNextPacket);
    }

    internal sealed class Token24
    {
        internal static readonly Token24 Instance;
    }

    internal sealed class Token25
    {
        internal static readonly Token25 Instance;
    }

    internal sealed class Token26
    {
        protected internal static readonly Token26 Instance;
    }

    /// <summary>
    /// Pack = 1 inserts no padding, so FirstValue starts at the byte right after the data field and
    /// SecondValue follows 4 bytes later. The total size is the data field's size plus 8.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    internal struct PackedRecord
    {
        private VG data;
        public int FirstValue;
        public int SecondValue;
    }

    internal sealed class Token27
    {
        protected internal static readonly Token27 Instance;
    }

    /// <summary>
    /// A WPF Geometry is a Freezable. Unless it is frozen, only the thread that created it may use
    /// it, and placing it in a static field does not lift that rule.
    /// </summary>
    internal sealed class GeometryHolder
    {
        internal static Geometry Value;
    }

    internal sealed class Token28
    {
        protected internal static readonly Token28 Instance;
    }

    /// <summary>
    /// ComImport makes the runtime treat this as an existing native interface. SetValue maps to the
    /// first vtable slot after IUnknown's three methods. SuppressUnmanagedCodeSecurity drops the
    /// per-call stack walk that code access security would otherwise perform.
    /// </summary>
    [ComImport]
    [Guid("4527B2E7-49BE-4b61-A19D-429066D93A99")]
    [SuppressUnmanagedCodeSecurity]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [ComVisible(true)]
    internal interface INativeValueSink
    {
        /// <summary>
        /// PreserveSig returns the native HRESULT as an int instead of turning a failure into an
        /// exception, so the caller must test it. A negative result means failure.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int SetValue(int value);
    }

    /// <summary>
    /// Token29, Token30, Token59 and Token75 each pair a protected internal Instance with an
    /// internal Alternate. Both are null, so a reference test cannot tell them apart.
    /// </summary>
    internal sealed class Token29
    {
        protected internal static readonly Token29 Instance;
        internal static readonly Token29 Alternate;
    }

    internal sealed class Token30
    {
        protected internal static readonly Token30 Instance;
        internal static readonly Token30 Alternate;
    }

    internal sealed class Token31
    {
        internal static readonly Token31 Instance;
    }

    internal sealed class Token32
    {
        internal static readonly Token32 Instance;
    }

    internal sealed class Token33
    {
        internal static readonly Token33 Instance;
    }

    internal sealed class Token34
    {
        protected internal static readonly Token34 Instance;
    }

    internal sealed class Token35
    {
        protected internal static readonly Token35 Instance;
    }

    internal sealed class Token36
    {
        internal static readonly Token36 Instance;
    }

    internal sealed class Token37
    {
        protected internal static readonly Token37 Instance;
    }

    internal sealed class Token38
    {
        protected internal static readonly Token38 Instance;
    }

    internal sealed class Token39
    {
        protected internal static readonly Token39 Instance;
    }

    internal sealed class Token40
    {
        internal static readonly Token40 Instance;
    }

    internal sealed class Token41
    {
        internal static readonly Token41 Instance;
    }

    internal sealed class Token42
    {
        internal static readonly Token42 Instance;
    }

    internal sealed class Token43
    {
        protected internal static readonly Token43 Instance;
    }

    internal sealed class Token44
    {
        protected internal static readonly Token44 Instance;
    }

    /// <summary>
    /// Here Instance is internal and Alternate protected internal, the same pattern as Token06 and
    /// Token61. Both hold null.
    /// </summary>
    internal sealed class Token45
    {
        internal static readonly Token45 Instance;
        protected internal static readonly Token45 Alternate;
    }

    internal sealed class Token46
    {
        protected internal static readonly Token46 Instance;
    }

    internal sealed class Token47
    {
        internal static readonly Token47 Instance;
    }

    internal sealed class Token48
    {
        internal static readonly Token48 Instance;
    }

    /// <summary>
    /// Invoking Value while it is null throws NullReferenceException. Copy it to a local and call
    /// it through ?.Invoke, so that a concurrent store of null between the check and the call
    /// cannot cause that throw.
    /// </summary>
    internal sealed class ActionHolder
    {
        internal static Action Value;
    }

    internal sealed class Token49
    {
        protected internal static readonly Token49 Instance;
    }

    /// <summary>
    /// Keeps a DirectShowLib VideoMixingRenderer9 wrapper reachable for as long as the field refers
    /// to it. The renderer is not freed by collection until the slot is cleared.
    /// </summary>
    internal sealed class VideoRendererHolder
    {
        internal static DirectShowLib.VideoMixingRenderer9 Value;
    }

    internal sealed class Token50
    {
        internal static readonly Token50 Instance;
    }

    internal sealed class Token51
    {
        protected internal static readonly Token51 Instance;
    }

    internal sealed class Token52
    {
        protected internal static readonly Token52 Instance;
    }

    /// <summary>
    /// A COM interface is called by vtable position, so the methods must stay in this order. Moving
    /// or inserting one makes every later call reach a different native method. Initialize must
    /// succeed before GetBufferSize, GetStreamLatency, GetCurrentPadding, Start, Stop, Reset,
    /// SetEventHandle or GetService are used.
    /// </summary>
    [Guid("1CB9AD4C-DBFA-4c32-B178-C2F568A703B2")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    internal interface IAudioClient
    {
        /// <summary>
        /// Returns the raw HRESULT. bufferDuration and periodicity are in 100-nanosecond units, so
        /// 2,000,000 is 200 ms. In shared mode periodicity is passed as 0. A second Initialize on
        /// the same client fails.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int Initialize(AudioClientShareMode shareMode, AudioClientStreamFlags streamFlags, long bufferDuration, long periodicity, [In] WaveFormat format, [In] ref Guid sessionGuid);

        /// <summary>
        /// Reports the buffer capacity in frames, not bytes; multiply by the format's BlockAlign to
        /// get bytes.
        /// </summary>
        int GetBufferSize(out uint bufferSize);

        /// <summary>
        /// The latency is marshaled as a 64-bit integer in 100-nanosecond units, so 100,000 means
        /// 10 ms.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I8)]
        long GetStreamLatency();

        /// <summary>
        /// Reports queued frames. For a render stream the writable space is capacity minus padding,
        /// so a 480-frame buffer with 160 padded frames leaves 320. For capture it is the unread
        /// amount.
        /// </summary>
        int GetCurrentPadding(out int currentPadding);

        /// <summary>
        /// Returns the raw HRESULT. 0 means the format is accepted as is. In shared mode 1 means it
        /// is not, and closestMatch receives the nearest supported format, marshaled back from a
        /// native pointer.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int IsFormatSupported(AudioClientShareMode shareMode, [In] WaveFormat format, [MarshalAs(UnmanagedType.LPStruct)] out WaveFormatExtensible closestMatch);

        /// <summary>
        /// Yields a pointer to a native WAVEFORMATEX allocated with the COM task allocator. Read
        /// the first 18 bytes into WaveFormatEx, check ExtraSize for further bytes, then free the
        /// pointer with Marshal.FreeCoTaskMem.
        /// </summary>
        int GetMixFormat(out IntPtr deviceFormat);

        /// <summary>
        /// Both periods are in 100-nanosecond units; for example, 100,000 is a 10 ms period.
        /// </summary>
        int GetDevicePeriod(out long defaultDevicePeriod, out long minimumDevicePeriod);

        /// <summary>
        /// Begins the stream. For event-driven streams SetEventHandle must have been called first.
        /// </summary>
        int Start();

        int Stop();

        /// <summary>
        /// Flushes pending data. It is accepted only while the stream is stopped, so call Stop
        /// before it.
        /// </summary>
        int Reset();

        /// <summary>
        /// Only valid on a stream initialized with the event-callback stream flag. The event is
        /// signaled each time a buffer is ready.
        /// </summary>
        int SetEventHandle(IntPtr eventHandle);

        /// <summary>
        /// Pass the interface id of the wanted service, for example IAudioCaptureClient's
        /// C8ADBD64-E71E-48a0-A4DE-185C395CD317. The object comes back untyped and is cast to that
        /// interface.
        /// </summary>
        int GetService(ref Guid interfaceId, [MarshalAs(UnmanagedType.IUnknown)] out object service);
    }

    internal sealed class Token53
    {
        internal static readonly Token53 Instance;
    }

    internal sealed class Token54
    {
        internal static readonly Token54 Instance;
    }

    internal sealed class Token55
    {
        protected internal static readonly Token55 Instance;
    }

    /// <summary>
    /// Matches the 18-byte native WAVEFORMATEX header. With default packing the fields would sit at
    /// the same offsets, but the struct would round up to 20 bytes. Pack = 1 keeps Marshal.SizeOf
    /// at 18, so arrays and copies line up with native data.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    internal struct WaveFormatEx
    {
        /// <summary>
        /// A short, so the extensible format tag 65534 reads here as -2; compare with an unchecked
        /// cast rather than the positive constant.
        /// </summary>
        public short FormatTag;
        public short Channels;
        public int SamplesPerSecond;
        /// <summary>
        /// Equals SamplesPerSecond × BlockAlign. For 48,000 Hz 16-bit stereo that is 48,000 × 4 =
        /// 192,000.
        /// </summary>
        public int AverageBytesPerSecond;
        /// <summary>
        /// Equals Channels × BitsPerSample / 8, so 16-bit stereo gives 2 × 16 / 8 = 4 bytes per
        /// frame.
        /// </summary>
        public short BlockAlign;
        public short BitsPerSample;
        /// <summary>
        /// The count of format bytes that follow these 18. It is 0 for plain PCM, and a larger
        /// value means a longer native block must be read past this struct.
        /// </summary>
        public short ExtraSize;
    }

    internal sealed class Token56
    {
        protected internal static readonly Token56 Instance;
    }

    internal sealed class Token57
    {
        protected internal static readonly Token57 Instance;
    }

    internal sealed class Token58
    {
        protected internal static readonly Token58 Instance;
    }

    internal sealed class Token59
    {
        protected internal static readonly Token59 Instance;
        internal static readonly Token59 Alternate;
    }

    internal sealed class Token60
    {
        internal static readonly Token60 Instance;
    }

    internal sealed class Token61
    {
        internal static readonly Token61 Instance;
        protected internal static readonly Token61 Alternate;
    }

    /// <summary>
    /// The array's contents can change in place without the reference changing. Replacing Value
    /// affects only later readers, while writing into an element is seen at once by every holder of
    /// the same array.
    /// </summary>
    internal sealed class TypeArrayHolder
    {
        internal static Type[] Value;
    }

    internal sealed class Token62
    {
        internal static readonly Token62 Instance;
    }

    internal sealed class Token63
    {
        protected internal static readonly Token63 Instance;
    }

    internal sealed class Token64
    {
        protected internal static readonly Token64 Instance;
    }

    internal sealed class Token65
    {
        internal static readonly Token65 Instance;
    }

    internal sealed class Token66
    {
        internal static readonly Token66 Instance;
    }

    internal sealed class Token67
    {
        protected internal static readonly Token67 Instance;
    }

    internal sealed class Token68
    {
        internal static readonly Token68 Instance;
    }

    internal sealed class Token69
    {
        internal static readonly Token69 Instance;
    }

    internal sealed class Token70
    {
        protected internal static readonly Token70 Instance;
    }

    internal sealed class Token71
    {
        internal static readonly Token71 Instance;
    }

    internal sealed class Token72
    {
        protected internal static readonly Token72 Instance;
    }

    internal sealed class Token73
    {
        internal static readonly Token73 Instance;
    }

    internal sealed class Token74
    {
        protected internal static readonly Token74 Instance;
    }

    internal sealed class Token75
    {
        protected internal static readonly Token75 Instance;
        internal static readonly Token75 Alternate;
    }

    /// <summary>
    /// Holds a MediaFoundation presentation descriptor interface, shared process-wide and kept
    /// reachable until the slot is cleared.
    /// </summary>
    internal sealed class PresentationDescriptorHolder
    {
        internal static MediaFoundation.IMFPresentationDescriptor Value;
    }

    /// <summary>
    /// Like the other Token classes, its single static field has no initializer, so it stays null.
    /// </summary>
    internal sealed class Token76
    {
        internal static readonly Token76 Instance;
    }
}
