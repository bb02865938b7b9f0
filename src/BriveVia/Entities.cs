namespace BriveVia
{
    using System.Linq; //DataExtensions

    public static class DataExtensions
    {
        public static Datum GetDatum(this Data data, string datumName)
        {
            if (data == null) { return null; }
            return data.AsQueryable<Datum>().FirstOrDefault(x => x.Name == datumName);
        }
    }
}

namespace BriveVia
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="AddressType", Namespace="BriveVia")]
    public enum AddressType : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        DEFAULT = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        BILLING = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SHIPPING = 2,
    }
}

namespace BriveVia
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="AlternateType", Namespace="BriveVia")]
    public enum AlternateType : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        GROUP = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        IMAGE = 1,
    }
}

namespace BriveVia
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ArchiveSearchAttributeType", Namespace="BriveVia")]
    public enum ArchiveSearchAttributeType : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        CreationDate = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ImageNumber = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Guest = 2,
    }
}

namespace BriveVia
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ArchiveSortOrder", Namespace="BriveVia")]
    public enum ArchiveSortOrder : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ASC = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        DESC = 1,
    }
}

namespace BriveVia
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="CountryCode", Namespace="BriveVia")]
    public enum CountryCode : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        AX = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        AF = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        AL = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        DZ = 3,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        AS = 4,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        AD = 5,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        AO = 6,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        AI = 7,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        AQ = 8,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        AG = 9,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        AR = 10,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        AM = 11,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        AW = 12,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        AU = 13,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        AT = 14,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        AZ = 15,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        BS = 16,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        BH = 17,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        BD = 18,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        BB = 19,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        BY = 20,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        BE = 21,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        BZ = 22,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        BJ = 23,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        BM = 24,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        BT = 25,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        BO = 26,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        BA = 27,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        BW = 28,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        BV = 29,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        BR = 30,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        IO = 31,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        BN = 32,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        BG = 33,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        BF = 34,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        BI = 35,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        KH = 36,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        CM = 37,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        CA = 38,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        CV = 39,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        KY = 40,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        CF = 41,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        TD = 42,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        CL = 43,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        CN = 44,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        CX = 45,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        CC = 46,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        CO = 47,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        KM = 48,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        CD = 49,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        CG = 50,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        CK = 51,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        CR = 52,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        CI = 53,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        HR = 54,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        CU = 55,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        CY = 56,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        CZ = 57,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        DK = 58,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        DJ = 59,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        DM = 60,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        DO = 61,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        EC = 62,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        EG = 63,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SV = 64,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        GQ = 65,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ER = 66,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        EE = 67,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ET = 68,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        FK = 69,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        FO = 70,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        FJ = 71,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        FI = 72,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        FR = 73,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        GF = 74,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        PF = 75,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        TF = 76,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        GA = 77,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        GM = 78,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        GE = 79,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        DE = 80,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        GH = 81,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        GI = 82,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        GR = 83,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        GL = 84,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        GD = 85,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        GP = 86,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        GU = 87,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        GT = 88,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        GN = 89,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        GW = 90,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        GY = 91,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        HT = 92,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        HM = 93,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        HN = 94,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        HK = 95,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        HU = 96,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        IS = 97,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        IN = 98,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ID = 99,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        IR = 100,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        IQ = 101,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        IE = 102,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        IL = 103,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        IT = 104,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        JM = 105,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        JP = 106,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        JO = 107,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        KZ = 108,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        KE = 109,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        KI = 110,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        KP = 111,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        KR = 112,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        KW = 113,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        KG = 114,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        LA = 115,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        LV = 116,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        LB = 117,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        LS = 118,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        LR = 119,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        LY = 120,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        LI = 121,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        LT = 122,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        LU = 123,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        MO = 124,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        MK = 125,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        MG = 126,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        MW = 127,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        MY = 128,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        MV = 129,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ML = 130,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        MT = 131,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        MH = 132,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        MQ = 133,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        MR = 134,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        MU = 135,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        YT = 136,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        MX = 137,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        FM = 138,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        MD = 139,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        MC = 140,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        MN = 141,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        MS = 142,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        MA = 143,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        MZ = 144,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        MM = 145,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        NA = 146,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        NR = 147,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        NP = 148,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        NL = 149,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        AN = 150,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        NC = 151,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        NZ = 152,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        NI = 153,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        NE = 154,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        NG = 155,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        NU = 156,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        NF = 157,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        MP = 158,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        NO = 159,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        OM = 160,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        PK = 161,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        PW = 162,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        PS = 163,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        PA = 164,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        PG = 165,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        PY = 166,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        PE = 167,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        PH = 168,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        PN = 169,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        PL = 170,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        PT = 171,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        PR = 172,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        QA = 173,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        RE = 174,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        RO = 175,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        RU = 176,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        RW = 177,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SH = 178,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        KN = 179,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        LC = 180,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        PM = 181,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        VC = 182,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        WS = 183,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SM = 184,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ST = 185,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SA = 186,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SN = 187,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        CS = 188,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SC = 189,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SL = 190,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SG = 191,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SK = 192,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SI = 193,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SB = 194,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SO = 195,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ZA = 196,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        GS = 197,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ES = 198,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        LK = 199,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SD = 200,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SR = 201,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SJ = 202,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SZ = 203,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SE = 204,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        CH = 205,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SY = 206,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        TW = 207,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        TJ = 208,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        TZ = 209,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        TH = 210,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        TL = 211,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        TG = 212,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        TK = 213,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        TO = 214,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        TT = 215,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        TN = 216,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        TR = 217,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        TM = 218,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        TC = 219,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        TV = 220,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        UG = 221,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        UA = 222,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        AE = 223,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        GB = 224,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        US = 225,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        UM = 226,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        UY = 227,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        UZ = 228,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        VU = 229,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        VA = 230,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        VE = 231,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        VN = 232,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        VG = 233,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        VI = 234,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        WF = 235,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        EH = 236,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        YE = 237,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ZM = 238,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ZW = 239,
    }
}

namespace BriveVia
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="CustomerDatumType", Namespace="BriveVia")]
    public enum CustomerDatumType : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        FirstName = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        LastName = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Phone = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ShippingAddress = 3,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        HomeAddress = 4,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        BillingAddress = 5,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        Email = 6,
    }
}

namespace BriveVia
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="DatumType", Namespace="BriveVia")]
    public enum DatumType : int {

        [System.Runtime.Serialization.EnumMemberAttribute()]
        Bool = 0,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        Date = 1,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        Decimal = 2,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        Double = 3,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        Data = 4,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        Int = 5,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        ROI = 6,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        String = 7,
    }
}

namespace BriveVia
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="DayOfWeekType", Namespace="BriveVia")]
    public enum DayOfWeekType : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Monday = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Tuesday = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Wednesday = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Thursday = 3,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Friday = 4,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Saturday = 5,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Sunday = 6,
    }
}

namespace BriveVia
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="DiscountStatus", Namespace="BriveVia")]
    public enum DiscountStatus : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Applied = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        NotApplied_AlreadyApplied = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        NotApplied_OthersAlreadyApplied = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        NotApplied_Expired = 3,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        NotApplied_Invalid = 4,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        NotApplied_Inactive = 5,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        NotApplied_Inapplicable = 6,
    }
}

namespace BriveVia
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="GroupingType", Namespace="BriveVia")]
    public enum GroupingType : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        LANGUAGE = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        VENDOR = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        DESIGNER = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        TYPE = 3,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        CATEGORY = 4,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        THEME = 5,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        DETAIL = 6,
    }
}

namespace BriveVia
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="KFCType", Namespace="BriveVia")]
    public enum KFCType : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        None = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        High = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Medium = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Low = 3,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Constrained = 4,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        FiftyFiftyEightyTwenty = 5,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        WeightedConstrainedFiftyFiftyEightyTwenty = 6,
    }
}
