/*
 * Keeps one row of ldp_ld_ext_it_nota_fisc in memory as properties and writes it back through a
 * private DbAcesso. A row is identified by four columns: CodEstabel, NrNotaFis, Serie and
 * NrSeqFat. Insert checks that this combination is free, while update and delete use it in their
 * WHERE clause. Localizar reads the row for the current key into DsLdExtItNotaFisc and copies each
 * column into the properties, and Modificar is refused until that DataSet holds a row. Failures
 * return false and leave messages in Erros, which callers read through Erro.
 */
namespace Tabelas
{
	using System;
	using System.Data;
	using System.Collections;
	using dba;
	using Util;

	/// <summary>
	/// Callers set the four key properties before Localizar, Modificar or Excluir; the remaining
	/// properties only matter for Incluir and Modificar.
	/// </summary>
	public class LdExtItNotaFisc
	{
		#region Implementacao de Metodos 

		/// <summary>
		/// Inserts all 27 listed columns from the properties after Validar("add") finds no row with
		/// the same four-part key; only the first database error is copied into Erros.
		/// </summary>
		public bool Incluir(string Banco)
		{
            Erros.Clear();
            if (!Validar("add", Banco)) { 
                return false; 
            }else { 
                Sql = "INSERT INTO ldp_ld_ext_it_nota_fisc (CodEstabel,NrNotaFis,Serie,ItCodigo,Cofins,CustoTotal,ICMS,DescFin,PIS,ROL,Logistica,Comissao,Frete,DF,NrSeqFat,Margem,Lucro,DtEmisNota,OutrosImpostos,PercCresc,DFMatriz,DFRegional,PercRoyalty,PercDescAdd,TabPreco,PrecoTabela, Armazenagem)      VALUES                         (@CodEstabel,@NrNotaFis,@Serie,@ItCodigo,@Cofins,@CustoTotal,@ICMS,@DescFin,@PIS,@ROL,@Logistica,@Comissao,@Frete,@DF,@NrSeqFat,@Margem,@Lucro,@DtEmisNota,@OutrosImpostos,@PercCresc,@DFMatriz,@DFRegional,@PercRoyalty,@PercDescAdd,@TabPreco,@PrecoTabela, @Armazenagem) ";
				dbAcess.addParam("@CodEstabel",CodEstabel);
				dbAcess.addParam("@NrNotaFis",NrNotaFis);
				dbAcess.addParam("@Serie",Serie);
				dbAcess.addParam("@ItCodigo",ItCodigo);
				dbAcess.addParam("@Cofins",Cofins);
				dbAcess.addParam("@CustoTotal",CustoTotal);
				dbAcess.addParam("@ICMS",ICMS);
				dbAcess.addParam("@DescFin",DescFin);
				dbAcess.addParam("@PIS",PIS);
				dbAcess.addParam("@ROL",ROL);
				dbAcess.addParam("@Logistica", Logistica);
                dbAcess.addParam("@Comissao",Comissao);
				dbAcess.addParam("@Frete",Frete);
				dbAcess.addParam("@DF",DF);
				dbAcess.addParam("@NrSeqFat",NrSeqFat);
                dbAcess.addParam("@Margem",Margem);
                dbAcess.addParam("@Lucro",Lucro);
                dbAcess.addParam("@DtEmisNota", DtEmisNota);
                dbAcess.addParam("@OutrosImpostos",OutrosImpostos);
                dbAcess.addParam("@PercCresc",PercCresc);
                dbAcess.addParam("@DFMatriz", DFMatriz);
                dbAcess.addParam("@DFRegional", DFRegional);
                dbAcess.addParam("@PercRoyalty", PercRoyalty);
                dbAcess.addParam("@PercDescAdd", PercDescAdd);
                dbAcess.addParam("@TabPreco", TabPre);
                dbAcess.addParam("@PrecoTabela", PrecoTabela);
                dbAcess.addParam("@Armazenagem", Armazenagem);
                dbAcess.execQueryUpdate(Sql, Banco);
				if(dbAcess.Erros.Count > 0){
					Erros.Add("LdExtItNotaFisc.Incluir: "+dbAcess.Erros[0].ToString()); 
					return false;
				}else{ 
					return true;
				}
            }
		}

		/// <summary>
		/// Rewrites each non-key column, ItCodigo included, for the row matching the four-part key.
		/// Validar("mod") refuses unless Localizar has already loaded a row, so the order is: set
		/// the key, call Localizar, change the properties, then call Modificar.
		/// </summary>
		public bool Modificar(string Banco)
		{			
            Erros.Clear();
            if (!Validar("mod", Banco)) { 
                return false; 
            }else { 
                 Sql = "UPDATE ldp_ld_ext_it_nota_fisc SET ItCodigo=@ItCodigo,Cofins=@Cofins,CustoTotal=@CustoTotal,ICMS=@ICMS,DescFin=@DescFin,PIS=@PIS,ROL=@ROL,                                    Logistica=@Logistica,Comissao=@Comissao,Frete=@Frete,DF=@DF,Margem=@Margem,Lucro=@Lucro,DtEmisNota=@DtEmisNota,OutrosImpostos=@OutrosImpostos,PercCresc=@PercCresc,DFMatriz=@DFMatriz,DFRegional=@DFRegional,PercRoyalty=@PercRoyalty,PercDescAdd=@PercDescAdd,TabPreco=@TabPreco,PrecoTabela=@PrecoTabela, Armazenagem=@Armazenagem " +
  
		                    " WHERE CodEstabel=@CodEstabel" + 
		                    " AND NrNotaFis=@NrNotaFis"+
                            " AND Serie=@Serie" + 
		                    " AND NrSeqFat=@NrSeqFat";
				// The key values are bound as parameters even though they are not in the SET list,
				// because the WHERE clause uses them.
				dbAcess.addParam("@CodEstabel",CodEstabel);
				dbAcess.addParam("@NrNotaFis",NrNotaFis);
				dbAcess.addParam("@Serie",Serie);
				dbAcess.addParam("@ItCodigo",ItCodigo);
				dbAcess.addParam("@Cofins",Cofins);
				dbAcess.addParam("@CustoTotal",CustoTotal);
				dbAcess.addParam("@ICMS",ICMS);
				dbAcess.addParam("@DescFin",DescFin);
				dbAcess.addParam("@PIS",PIS);
				dbAcess.addParam("@ROL",ROL);
				dbAcess.addParam("@Logistica", Logistica);
                dbAcess.addParam("@Comissao",Comissao);
				dbAcess.addParam("@Frete",Frete);
				dbAcess.addParam("@DF",DF);
				dbAcess.addParam("@NrSeqFat",NrSeqFat);
                dbAcess.addParam("@Margem",Margem);
                dbAcess.addParam("@Lucro",Lucro);
                dbAcess.addParam("@DtEmisNota", DtEmisNota);
                dbAcess.addParam("@OutrosImpostos",OutrosImpostos);
                dbAcess.addParam("@PercCresc",PercCresc);
                dbAcess.addParam("@DFMatriz", DFMatriz);
                dbAcess.addParam("@DFRegional", DFRegional);
                dbAcess.addParam("@PercRoyalty", PercRoyalty);
                dbAcess.addParam("@PercDescAdd", PercDescAdd);
                dbAcess.addParam("@TabPreco", TabPre);
                dbAcess.addParam("@PrecoTabela", PrecoTabela);
                dbAcess.addParam("@Armazenagem", Armazenagem);
                dbAcess.execQueryUpdate(Sql, Banco);
				if(dbAcess.Erros.Count > 0){
					Erros.Add("LdExtItNotaFisc.Modificar: "+dbAcess.Erros[0].ToString()); 
					return false;
				}else{ 
					return true;
				}
            }
		}

		/// <summary>
		/// Deletes the row matching the four-part key. Validar("del") makes no check, so only a
		/// database error makes this return false.
		/// </summary>
		public bool Excluir(string Banco)
		{
            Erros.Clear();
            if (!Validar("del", Banco)) { 
                return false; 
            }else {
                 Sql = " DELETE FROM ldp_ld_ext_it_nota_fisc " +
  		                       " WHERE CodEstabel=@CodEstabel" + 
		                         " AND NrNotaFis=@NrNotaFis"+
                                 " AND Serie=@Serie" + 
		                         " AND NrSeqFat=@NrSeqFat";
				dbAcess.addParam("@CodEstabel",CodEstabel);
				dbAcess.addParam("@NrNotaFis",NrNotaFis);
				dbAcess.addParam("@Serie",Serie);
				dbAcess.addParam("@NrSeqFat",NrSeqFat);
                dbAcess.execQueryUpdate(Sql, Banco);
				if(dbAcess.Erros.Count > 0){
					Erros.Add("LdExtItNotaFisc.Excluir: "+dbAcess.Erros[0].ToString()); 
					return false;
				}else{ 
					return true;
				}
            }
 		}

		#endregion

		// ************************************* //
		// Descricao: Valida os atributos da Classe //
		// ************************************* //
        private bool Validar(string Status, string Banco)
        {
            // Status "mod" checks the DataSet from Localizar, "add" queries the table for the key,
            // and any other status passes unchecked.
            Erros.Clear();
            DataSet DsExistente;
            if (Status == "mod")
            {
                if (DsLdExtItNotaFisc.Tables.Count == 0)
                {
                    Erros.Add("LdExtItNotaFisc.Validar: O Metodo Localizar deve ser executado antes do Modificar");
                    return false;
                }
                if (DsLdExtItNotaFisc.Tables[0].Rows.Count == 0)
                {
                    Erros.Add("LdExtItNotaFisc.Validar: LdExtItNotaFisc nao encontrado");
                    return false;
                }
            }
            if (Status == "add")
            {
                DsExistente = new DataSet();
                // The text key parts become quoted literals escaped by TrataAspas, while NrSeqFat
                // is an int written bare. For example, CodEstabel "1", NrNotaFis "0012", Serie "A"
                // and NrSeqFat 10 give WHERE CodEstabel='1' AND NrNotaFis='0012' AND Serie='A' AND
                // NrSeqFat=10.
                Sql = "SELECT NrNotaFis FROM ldp_ld_ext_it_nota_fisc " +
                    " WHERE CodEstabel='" + TrataAspas(CodEstabel) + "' " +
                    "   AND NrNotaFis='" + TrataAspas(NrNotaFis) + "' " +
                    "   AND Serie='" + TrataAspas(Serie) + "' " +
                    "   AND NrSeqFat=" + NrSeqFat.ToString() + " ";
                DsExistente = dbAcess.execSql(Sql, Banco);
                // Every database error is copied here, whereas the public methods keep only the
                // first.
                if (dbAcess.Erros.Count > 0) { Erros.AddRange(dbAcess.Erros); return false; }
                if (DsExistente.Tables[0].Rows.Count > 0)
                {
                    Erros.Add("LdExtItNotaFisc.Validar: LdExtItNotaFisc ja cadastrado"); return false;
                }
            }
            return true;
        }

		// ************************************* //
		// Descricao: Localiza os registros da Classe //
		// ************************************* //
		public bool Localizar(string Banco)
		{
			DsLdExtItNotaFisc.Clear();
            Erros.Clear();
            // Uses the same key filter as Validar("add"): quoted, escaped text parts and a bare
            // NrSeqFat.
            Sql = "SELECT * FROM ldp_ld_ext_it_nota_fisc " +
                " WHERE CodEstabel='" + TrataAspas(CodEstabel) + "' " +
                "   AND NrNotaFis='" + TrataAspas(NrNotaFis) + "' " +
                "   AND Serie='" + TrataAspas(Serie) + "' " +
                "   AND NrSeqFat=" + NrSeqFat.ToString() + " ";
            DsLdExtItNotaFisc = dbAcess.execSql(Sql, Banco);
			if(dbAcess.Erros.Count > 0){
				Erros.Add("LdExtItNotaFisc.Localizar: "+dbAcess.Erros[0].ToString()); 
				return false;
			}else{ 
				// On success the properties are overwritten with the stored values, the key
				// columns included, as the database returns them. No row, or a failed conversion,
				// gives false.
				if(!CarregaAtributos()){
					return false;
				}else{ 
					return true;
				}
			}
		}

		#region Atributos da Tabela

        /// <summary>
        /// Holds the last statement built; each method overwrites it before use.
        /// </summary>
        private string Sql = "";
        /// <summary>
        /// Each statement's parameters are added to this one instance with addParam before
        /// execQueryUpdate, and its Erros list is read after each call.
        /// </summary>
        private DbAcesso dbAcess = new DbAcesso();
        /// <summary>
        /// Result of the last Localizar; Validar("mod") reads it to confirm that the row was found.
        /// </summary>
        private DataSet DsLdExtItNotaFisc = new DataSet();
        private ArrayList Erros = new ArrayList();
        private Funcoes Funcoes = new Funcoes();

        private string _CodEstabel = "";
        public string CodEstabel
		{
			get
			{
				return this._CodEstabel;
			}
            set
            {
                this._CodEstabel = value;
            }
		}

		private string _NrNotaFis = "";
        public string NrNotaFis
		{
			get
			{
				return this._NrNotaFis;
			}
            set
            {
                this._NrNotaFis = value;
            }
		}

        private string _Serie = "";
        public string Serie
		{
			get
			{
				return this._Serie;
			}
            set
            {
                this._Serie = value;
            }
		}

        private string _ItCodigo = "";
        public string ItCodigo
        {
			get
			{
				return this._ItCodigo;
			}
            set
            {
                this._ItCodigo = value;
            }
		}

        /// <summary>
        /// Maps to the column TabPreco in every statement and in CarregaAtributos.
        /// </summary>
        private string _TabPre = "";
        public string TabPre
        {
            get
            {
                return this._TabPre;
            }
            set
            {
                this._TabPre = value;
            }
        }

        private decimal _Cofins = 0;
        public decimal Cofins
		{
			get
			{
				return this._Cofins;
			}
            set
            {
                this._Cofins = value;
            }
		}

        private decimal _CustoTotal = 0;
        public decimal CustoTotal
		{
			get
			{
				return this._CustoTotal;
			}
            set
            {
                this._CustoTotal = value;
            }
		}

        private decimal _ICMS = 0;
        public decimal ICMS
		{
			get
			{
				return this._ICMS;
			}
            set
            {
                this._ICMS = value;
            }
		}

        private decimal _DescFin = 0;
        public decimal DescFin
		{
			get
			{
				return this._DescFin;
			}
            set
            {
                this._DescFin = value;
            }
		}

        private decimal _PercCresc = 0;
        public decimal PercCresc
        {
            get
            {
                return this._PercCresc;
            }
            set
            {
                this._PercCresc = value;
            }
        }

        private decimal _PercRoyalty = 0;
        public decimal PercRoyalty
        {
            get
            {
                return this._PercRoyalty;
            }
            set
            {
                this._PercRoyalty = value;
            }
        }

        private decimal _PercDescAdd = 0;
        public decimal PercDescAdd
        {
            get
            {
                return this._PercDescAdd;
            }
            set
            {
                this._PercDescAdd = value;
            }
        }

        private decimal _PIS = 0;
        public decimal PIS
		{
			get
			{
				return this._PIS;
			}
            set
            {
                this._PIS = value;
            }
		}

        private decimal _ROL = 0;
        public decimal ROL
		{
			get
			{
				return this._ROL;
			}
            set
            {
                this._ROL = value;
            }
		}

        private decimal _Lucro = 0;
        public decimal Lucro
        {
			get
			{
				return this._Lucro;
			}
            set
            {
                this._Lucro = value;
            }
		}

        private decimal _PrecoTabela = 0;
        public decimal PrecoTabela
        {
            get
            {
                return this._PrecoTabela;
            }
            set
            {
                this._PrecoTabela = value;
            }
        }

        private decimal _Armazenagem = 0;
        public decimal Armazenagem
        {
            get
            {
                return this._Armazenagem;
            }
            set
            {
                this._Armazenagem = value;
            }
        }

        private decimal _Logistica = 0;
        public decimal Logistica
		{
			get
			{
				return this._Logistica;
			}
            set
            {
                this._Logistica = value;
            }
		}

        private decimal _Comissao = 0;
        public decimal Comissao
		{
			get
			{
				return this._Comissao;
			}
            set
            {
                this._Comissao = value;
            }
		}

        private decimal _Frete = 0;
        public decimal Frete
		{
			get
			{
				return this._Frete;
			}
            set
            {
                this._Frete = value;
            }
		}

        private decimal _DF = 0;
        public decimal DF
		{
			get
			{
				return this._DF;
			}
            set
            {
                this._DF = value;
            }
		}

        private decimal _Margem = 0;
        public decimal Margem
		{
			get
			{
				return this._Margem;
			}
            set
            {
                this._Margem = value;
            }
		}

        private decimal _OutrosImpostos = 0;
        public decimal OutrosImpostos
		{
			get
			{
				return this._OutrosImpostos;
			}
            set
            {
                this._OutrosImpostos = value;
            }
		}

        private decimal _DFMatriz = 0;
        public decimal DFMatriz
        {
            get
            {
                return this._DFMatriz;
            }
            set
            {
                this._DFMatriz = value;
            }
        }

        private decimal _DFRegional = 0;
        public decimal DFRegional
        {
            get
            {
                return this._DFRegional;
            }
            set
            {
                this._DFRegional = value;
            }
        }

		/// <summary>
		/// Integer part of the four-part key; Validar and Localizar write it into the SQL text
		/// without quotes.
		/// </summary>
		private int _NrSeqFat = 0;
        public int NrSeqFat
		{
			get
			{
				return this._NrSeqFat;
			}
            set
            {
                this._NrSeqFat = value;
            }
		}

        private DateTime _DtEmisNota;
        public DateTime DtEmisNota
        {
            get
            {
                return this._DtEmisNota;
            }
            set
            {
                this._DtEmisNota = value;
            }
        }

        /// <summary>
        /// Returns the same list that the methods fill, not a copy; assigning a new list replaces
        /// the one that later calls clear and append to.
        /// </summary>
        public ArrayList Erro
        {
            get
            {
                return Erros;
            }
            set
            {
                Erros = value;
            }
        }

        #endregion

        #region Metodos do Objetos

        /// <summary>
        /// Doubles each single quote so the value can sit inside a quoted SQL literal: O'Neil
        /// becomes O''Neil. Null comes back as null, and concatenating null yields an empty string,
        /// so a null key part produces ''.
        /// </summary>
        private static string TrataAspas(string Valor)
        {
            return (Valor == null ? null : Valor.Replace("'", "''"));
        }

        /// <summary>
        /// Copies only the first row of the result into the properties; an absent or empty result
        /// table is reported as no record found. Each column goes through a Funcoes converter
        /// matched to the property type: getString, getDec, getInt, or convData for DtEmisNota.
        /// </summary>
        private bool CarregaAtributos()
        {
            if (DsLdExtItNotaFisc.Tables.Count == 0) { Erros.Add("LdExtItNotaFisc.CarregaAtributos: Nenhum registro foi encontrado"); return false; }
            if (DsLdExtItNotaFisc.Tables[0].Rows.Count == 0) { Erros.Add("LdExtItNotaFisc.CarregaAtributos: Nenhum registro foi encontrado"); return false; }
            try
            {
                // If an exception comes from a missing column or a failed conversion, copying
                // stops there, so properties assigned before that column already hold new values
                // while the later ones keep their old values.
                CodEstabel = Funcoes.getString(DsLdExtItNotaFisc.Tables[0].Rows[0]["CodEstabel"]);
                NrNotaFis = Funcoes.getString(DsLdExtItNotaFisc.Tables[0].Rows[0]["NrNotaFis"]);
                Serie = Funcoes.getString(DsLdExtItNotaFisc.Tables[0].Rows[0]["Serie"]);
                ItCodigo = Funcoes.getString(DsLdExtItNotaFisc.Tables[0].Rows[0]["ItCodigo"]);
                Cofins = Funcoes.getDec(DsLdExtItNotaFisc.Tables[0].Rows[0]["Cofins"]);
                CustoTotal = Funcoes.getDec(DsLdExtItNotaFisc.Tables[0].Rows[0]["CustoTotal"]);
                ICMS = Funcoes.getDec(DsLdExtItNotaFisc.Tables[0].Rows[0]["ICMS"]);
                DescFin = Funcoes.getDec(DsLdExtItNotaFisc.Tables[0].Rows[0]["DescFin"]);
                PIS = Funcoes.getDec(DsLdExtItNotaFisc.Tables[0].Rows[0]["PIS"]);
                ROL = Funcoes.getDec(DsLdExtItNotaFisc.Tables[0].Rows[0]["ROL"]);
                Logistica = Funcoes.getDec(DsLdExtItNotaFisc.Tables[0].Rows[0]["Logistica"]);
                Comissao = Funcoes.getDec(DsLdExtItNotaFisc.Tables[0].Rows[0]["Comissao"]);
                Frete = Funcoes.getDec(DsLdExtItNotaFisc.Tables[0].Rows[0]["Frete"]);
                OutrosImpostos = Funcoes.getDec(DsLdExtItNotaFisc.Tables[0].Rows[0]["OutrosImpostos"]);
                DF = Funcoes.getDec(DsLdExtItNotaFisc.Tables[0].Rows[0]["DF"]);
                Margem = Funcoes.getDec(DsLdExtItNotaFisc.Tables[0].Rows[0]["Margem"]);
                Lucro = Funcoes.getDec(DsLdExtItNotaFisc.Tables[0].Rows[0]["Lucro"]);
                NrSeqFat = Funcoes.getInt(DsLdExtItNotaFisc.Tables[0].Rows[0]["NrSeqFat"]);
                DtEmisNota = Funcoes.convData(DsLdExtItNotaFisc.Tables[0].Rows[0]["DtEmisNota"]);
                PercCresc = Funcoes.getDec(DsLdExtItNotaFisc.Tables[0].Rows[0]["PercCresc"]);
                DFRegional = Funcoes.getDec(DsLdExtItNotaFisc.Tables[0].Rows[0]["DFRegional"]);
                DFMatriz = Funcoes.getDec(DsLdExtItNotaFisc.Tables[0].Rows[0]["DFMatriz"]);
                PercRoyalty = Funcoes.getDec(DsLdExtItNotaFisc.Tables[0].Rows[0]["PercRoyalty"]);
                PercDescAdd = Funcoes.getDec(DsLdExtItNotaFisc.Tables[0].Rows[0]["PercDescAdd"]);
                TabPre = Funcoes.getString(DsLdExtItNotaFisc.Tables[0].Rows[0]["TabPreco"]);
                PrecoTabela = Funcoes.getDec(DsLdExtItNotaFisc.Tables[0].Rows[0]["PrecoTabela"]);
                Armazenagem = Funcoes.getDec(DsLdExtItNotaFisc.Tables[0].Rows[0]["Armazenagem"]);
            }
            catch (Exception e) { Erros.Add("LdExtItNotaFisc.CarregaAtributos: " + e.Message); return false; }
            return true;
        }
        #endregion 
    }
}
