namespace BriveVia {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="LanguageCode", Namespace="BriveVia")]
    public enum LanguageCode : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        aa = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ab = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        af = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ak = 3,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        sq = 4,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        am = 5,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ar = 6,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        an = 7,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        hy = 8,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        @as = 9,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        av = 10,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ae = 11,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ay = 12,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        az = 13,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ba = 14,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        bm = 15,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        eu = 16,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        be = 17,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        bn = 18,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        bh = 19,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        bi = 20,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        bo = 21,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        bs = 22,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        br = 23,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        bg = 24,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        my = 25,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ca = 26,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        cs = 27,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ch = 28,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ce = 29,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        cu = 30,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        cv = 31,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        kw = 32,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        co = 33,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        cr = 34,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        cy = 35,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        da = 36,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        de = 37,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        dv = 38,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        nl = 39,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        dz = 40,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        el = 41,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        en = 42,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        eo = 43,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        et = 44,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ee = 45,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        fo = 46,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        fa = 47,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        fj = 48,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        fi = 49,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        fr = 50,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        fy = 51,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ff = 52,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ka = 53,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        gd = 54,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ga = 55,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        gl = 56,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        gv = 57,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        gn = 58,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        gu = 59,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ht = 60,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ha = 61,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        he = 62,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        hz = 63,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        hi = 64,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ho = 65,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        hr = 66,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        hu = 67,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ig = 68,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        @is = 69,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        io = 70,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ii = 71,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        iu = 72,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ie = 73,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ia = 74,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        id = 75,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ik = 76,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        it = 77,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        jv = 78,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ja = 79,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        kl = 80,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        kn = 81,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ks = 82,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        kr = 83,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        kk = 84,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        km = 85,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ki = 86,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        rw = 87,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ky = 88,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        kv = 89,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        kg = 90,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ko = 91,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        kj = 92,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ku = 93,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        lo = 94,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        la = 95,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        lv = 96,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        li = 97,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ln = 98,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        lt = 99,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        lb = 100,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        lu = 101,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        lg = 102,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        mk = 103,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        mh = 104,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ml = 105,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        mi = 106,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        mr = 107,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ms = 108,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        mg = 109,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        mt = 110,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        mo = 111,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        mn = 112,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        na = 113,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        nv = 114,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        nr = 115,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        nd = 116,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ng = 117,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ne = 118,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        nn = 119,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        nb = 120,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        no = 121,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ny = 122,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        oc = 123,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        oj = 124,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        or = 125,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        om = 126,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        os = 127,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        pa = 128,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        pi = 129,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        pl = 130,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        pt = 131,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ps = 132,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        qu = 133,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        rm = 134,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ro = 135,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        rn = 136,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ru = 137,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        sg = 138,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        sa = 139,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        sr = 140,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        si = 141,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        sk = 142,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        sl = 143,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        se = 144,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        sm = 145,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        sn = 146,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        sd = 147,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        so = 148,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        st = 149,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        es = 150,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        sc = 151,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ss = 152,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        su = 153,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        sw = 154,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        sv = 155,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ty = 156,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ta = 157,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        tt = 158,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        te = 159,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        tg = 160,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        tl = 161,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        th = 162,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ti = 163,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        to = 164,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        tn = 165,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ts = 166,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        tk = 167,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        tr = 168,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        tw = 169,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ug = 170,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        uk = 171,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ur = 172,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        uz = 173,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ve = 174,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        vi = 175,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        vo = 176,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        wa = 177,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        wo = 178,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        xh = 179,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        yi = 180,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        yo = 181,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        za = 182,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        zh = 183,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        zu = 184,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="LanguageCultureName", Namespace="BriveVia")]
    public enum LanguageCultureName : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ar_AR = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        cs_CZ = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        da_DK = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        de_DE = 3,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        el_GR = 4,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        en_GB = 5,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        en_US = 6,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        es_ES = 7,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        fi_FI = 8,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        fr_FR = 9,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        it_IT = 10,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        hu_HU = 11,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ko_KR = 12,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ms_MY = 13,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        nb_NO = 14,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        nl_NL = 15,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        pl_PL = 16,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        pt_BR = 17,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        pt_PT = 18,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ru_RU = 19,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        sv_SE = 20,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        th_TH = 21,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        tr_TR = 22,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        zh_CHS = 23,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        zh_CHT = 24,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        en_CA = 25,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        fr_CA = 26,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="StartingDayType", Namespace="BriveVia")]
    public enum StartingDayType : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SUNDAY = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        MONDAY = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        TUESDAY = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        WEDNESDAY = 3,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        THURSDAY = 4,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        FRIDAY = 5,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SATURDAY = 6,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        DEFAULT = 7,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="TaxCalculationType", Namespace="BriveVia")]
    public enum TaxCalculationType : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        TAX_TABLES = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        TAX_SERVICE = 1,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="TextAlignment", Namespace="BriveVia")]
    public enum TextAlignment : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        TopLeft = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        TopCenter = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        TopRight = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        CenterLeft = 3,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Centered = 4,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        CenterRight = 5,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        BottomLeft = 6,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        BottomCenter = 7,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        BottomRight = 8,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="TextJustification", Namespace="BriveVia")]
    public enum TextJustification : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Left = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Center = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Right = 2,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ViewablePageType", Namespace="BriveVia")]
    public enum ViewablePageType : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Cover = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InsideCover = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Title = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Standard = 3,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InsideBackCover = 4,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        BackCover = 5,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ViewablePhotoBookStatus", Namespace="BriveVia")]
    public enum ViewablePhotoBookStatus : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Creating = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Complete = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Failed = 2,
    }
}
