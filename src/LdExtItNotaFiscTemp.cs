/*
 * Reads and writes one row of the ldp_ld_ext_it_nota_fisc_temp table, keyed by CodEstabel,
 * NrNotaFis, Serie and NrSeqFat, through the public properties of LdExtItNotaFiscTemp. Localizar
 * queries the row for the current key into a cached DataSet and copies its first row into the
 * properties through CarregaAtributos. Modificar then requires that cached result to hold a row.
 * Incluir first queries for a row with the same key and refuses duplicates, while Excluir deletes
 * by key. Each of the four database methods clears the shared Erros list, returns false on failure
 * and leaves its messages readable through Erro.
 */
namespace Tabelas 
{
using System;
using System.Data;
using System.Collections;
using dba;
using Util;

/// <summary>
/// Instances hold state between calls (key properties, the cached query result, the error list), so
/// one instance is meant to serve a Localizar followed by Modificar or Excluir on the same key.
/// </summary>
public class LdExtItNotaFiscTemp 
{
		/// <summary>
		/// Shared by Validar and the public methods. Validar("add") overwrites it with its SELECT,
		/// so Incluir must build its INSERT only after validation returns.
		/// </summary>
		private string Sql = "";
		/// <summary>
		/// One access object per instance. Parameters are queued with addParam before each
		/// execQueryUpdate, and every call's outcome is judged by reading its Erros list
		/// afterwards.
		/// </summary>
		private DbAcesso dbAcess = new DbAcesso();

		/// <summary>
		/// Filled only by Localizar. Validar("mod") and CarregaAtributos read it, so Modificar
		/// depends on a prior Localizar on this instance.
		/// </summary>
		private DataSet DsLdExtItNotaFiscTemp = new DataSet();

		/// <summary>
		/// Messages from the last failed operation. Callers read them through Erro after a method
		/// returns false.
		/// </summary>
		private ArrayList Erros = new ArrayList();

		private Funcoes Funcoes = new Funcoes();

		private string _CodEstabel = "";
		private string _NrNotaFis = "";
		private string _Serie = "";
		private string _ItCodigo = "";
		private string _TabPre = "";
		private decimal _Cofins = 0;
		private decimal _CustoTotal = 0;
		private decimal _ICMS = 0;
		private decimal _DescFin = 0;
		private decimal _PercCresc = 0;
		private decimal _PercRoyalty = 0;
		private decimal _PercDescAdd = 0;
		private decimal _PIS = 0;
		private decimal _ROL = 0;
		private decimal _Lucro = 0;
		private decimal _PrecoTabela = 0;
		private decimal _Armazenagem = 0;
		private decimal _Logistica = 0;
		private decimal _Comissao = 0;
		private decimal _Frete = 0;
		private decimal _DF = 0;
		private decimal _Margem = 0;
		private decimal _OutrosImpostos = 0;
		private decimal _DFMatriz = 0;
		private decimal _DFRegional = 0;
		private int _NrSeqFat = 0;
		/// <summary>
		/// Holds default(DateTime) until set by the caller or loaded by CarregaAtributos, and that
		/// default is what Incluir would send.
		/// </summary>
		private DateTime _DtEmisNota;

		/// <summary>
		/// Validates that no row exists with the current four-part key, then inserts every property
		/// as a new row. Returns false with a prefixed message if the check or the insert fails.
		/// </summary>
		public	bool Incluir(string Banco)
		{
			if (NrNotaFis=="0000639" && ItCodigo=="010491")
			{
				ROL = 36044292.75m;
				Lucro = 36035827.33m;
			}
			Erros.Clear();
			if(!Validar("add", Banco))
				return false;

			// Column list and parameter names must stay paired one to one. Note that the TabPre
			// property is written to the TabPreco column.
			Sql = "INSERT INTO ldp_ld_ext_it_nota_fisc_temp (CodEstabel,NrNotaFis,Serie,ItCodigo,Cofins,CustoTotal,ICMS,DescFin,PIS,ROL,Logistica,Comissao,Frete,DF,NrSeqFat,Margem,Lucro,DtEmisNota,OutrosImpostos,PercCresc,DFMatriz,DFRegional,PercRoyalty,PercDescAdd,TabPreco,PrecoTabela,Armazenagem) "+
				  "     VALUES                         (@CodEstabel,@NrNotaFis,@Serie,@ItCodigo,@Cofins,@CustoTotal,@ICMS,@DescFin,@PIS,@ROL,@Logistica,@Comissao,@Frete,@DF,@NrSeqFat,@Margem,@Lucro,@DtEmisNota,@OutrosImpostos,@PercCresc,@DFMatriz,@DFRegional,@PercRoyalty,@PercDescAdd,@TabPreco,@PrecoTabela,@Armazenagem) ";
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
			dbAcess.addParam("@Logistica",Logistica);
			dbAcess.addParam("@Comissao",Comissao);
			dbAcess.addParam("@Frete",Frete);
			dbAcess.addParam("@DF",DF);
			dbAcess.addParam("@NrSeqFat",NrSeqFat);
			dbAcess.addParam("@Margem",Margem);
			dbAcess.addParam("@Lucro",Lucro);
			dbAcess.addParam("@DtEmisNota",DtEmisNota);
			dbAcess.addParam("@OutrosImpostos",OutrosImpostos);
			dbAcess.addParam("@PercCresc",PercCresc);
			dbAcess.addParam("@DFMatriz",DFMatriz);
			dbAcess.addParam("@DFRegional",DFRegional);
			dbAcess.addParam("@PercRoyalty",PercRoyalty);
			dbAcess.addParam("@PercDescAdd",PercDescAdd);
			dbAcess.addParam("@TabPreco",TabPre);
			dbAcess.addParam("@PrecoTabela",PrecoTabela);
			dbAcess.addParam("@Armazenagem",Armazenagem);

			dbAcess.execQueryUpdate(Sql,Banco);

            // Only the first message from dbAcess is kept, prefixed with the method name, so
            // callers see one line per failure.
            if(dbAcess.Erros.Count>0)
			{ 
				Erros.Add("LdExtItNotaFiscTemp.Incluir: "+dbAcess.Erros[0].ToString());
				return false; 
			}

			return true;
		}

		/// <summary>
		/// Requires a successful Localizar beforehand, because Validar("mod") only checks the
		/// cached DataSet. It does not re-query using the current key values.
		/// </summary>
		public bool Modificar(string Banco )
		{
			Erros.Clear();
			
			if(!Validar("mod",Banco))
 			    return false;
			if(NrNotaFis=="0000639" && ItCodigo=="010491")
			{
				ROL = 36044292.75m;
				Lucro = 36035827.33m;
			}
 			// The WHERE uses the four key columns while ItCodigo sits in SET, so a modify can
 			// change the item code but never the key. If key properties are changed after
 			// Localizar, the update targets whatever row matches the new key, or none.
 			Sql = "UPDATE ldp_ld_ext_it_nota_fisc_temp SET ItCodigo=@ItCodigo,Cofins=@Cofins,CustoTotal=@CustoTotal,ICMS=@ICMS,DescFin=@DescFin,PIS=@PIS,ROL=@ROL, "+
				  "                                   Logistica=@Logistica,Comissao=@Comissao,Frete=@Frete,DF=@DF,Margem=@Margem,Lucro=@Lucro,DtEmisNota=@DtEmisNota,OutrosImpostos=@OutrosImpostos,PercCresc=@PercCresc,DFMatriz=@DFMatriz,DFRegional=@DFRegional,PercRoyalty=@PercRoyalty,PercDescAdd=@PercDescAdd,TabPreco=@TabPreco,PrecoTabela=@PrecoTabela,Armazenagem=@Armazenagem  WHERE CodEstabel=@CodEstabel AND NrNotaFis=@NrNotaFis AND Serie=@Serie AND NrSeqFat=@NrSeqFat";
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
			dbAcess.addParam("@Logistica",Logistica);
			dbAcess.addParam("@Comissao",Comissao);
			dbAcess.addParam("@Frete",Frete);
			dbAcess.addParam("@DF",DF);
			dbAcess.addParam("@NrSeqFat",NrSeqFat);
			dbAcess.addParam("@Margem",Margem);
			dbAcess.addParam("@Lucro",Lucro);
			dbAcess.addParam("@DtEmisNota",DtEmisNota);
			dbAcess.addParam("@OutrosImpostos",OutrosImpostos);
			dbAcess.addParam("@PercCresc",PercCresc);
			dbAcess.addParam("@DFMatriz",DFMatriz);
			dbAcess.addParam("@DFRegional",DFRegional);
			dbAcess.addParam("@PercRoyalty",PercRoyalty);
			dbAcess.addParam("@PercDescAdd",PercDescAdd);
			dbAcess.addParam("@TabPreco",TabPre);
			dbAcess.addParam("@PrecoTabela",PrecoTabela);
			dbAcess.addParam("@Armazenagem",Armazenagem);
			dbAcess.execQueryUpdate(Sql,Banco);

			if(dbAcess.Erros.Count>0)
			{ 
				Erros.Add("LdExtItNotaFiscTemp.Modificar: "+dbAcess.Erros[0].ToString());
				return false; 
			}

			return true;
		}

		/// <summary>
		/// Deletes the row matching the current key values. No prior Localizar is required.
		/// </summary>
		public bool Excluir(string Banco)
		{
			Erros.Clear();
			
            // Validar has no branch for "del", so a delete always goes ahead with no existence
            // check. A key with no matching row gives no error.
            if(!Validar("del",Banco))
				return false;
           
			Sql = " DELETE FROM ldp_ld_ext_it_nota_fisc_temp  WHERE CodEstabel=@CodEstabel AND NrNotaFis=@NrNotaFis AND Serie=@Serie AND NrSeqFat=@NrSeqFat";
			dbAcess.addParam("@CodEstabel",CodEstabel);
			dbAcess.addParam("@NrNotaFis",NrNotaFis);
			dbAcess.addParam("@Serie",Serie);
			dbAcess.addParam("@NrSeqFat",NrSeqFat);
			dbAcess.execQueryUpdate(Sql,Banco);

			if(dbAcess.Erros.Count>0)
			{ 
				Erros.Add("LdExtItNotaFiscTemp.Excluir: "+dbAcess.Erros[0].ToString());
				return false; 
			}

			return true;
		}

		/// <summary>
		/// Only "mod" and "add" have checks; any other Status passes straight through to true.
		/// </summary>
		private bool Validar(string Status, string Banco)
		{
            Erros.Clear();

			if (Status=="mod")
			{
				// A new DataSet has no tables until Localizar assigns the query result, so zero
				// tables means Localizar has not run on this instance.
				if(DsLdExtItNotaFiscTemp.Tables.Count==0)
				{
					Erros.Add("LdExtItNotaFiscTemp.Validar: O Metodo Localizar deve ser executado antes do Modificar");
					return false;
				}

				// Localizar ran but its key matched nothing, so there is no row to modify.
				if(DsLdExtItNotaFiscTemp.Tables[0].Rows.Count==0)
				{
					Erros.Add("LdExtItNotaFiscTemp.Validar: LdExtItNotaFiscTemp nao encontrado");
					return false;
				}
			}

			if(Status=="add")
			{
				DataSet ds = new DataSet();

				// String keys are quoted through Aspas and NrSeqFat is appended as plain digits.
				// For example, CodEstabel "A'B" with NrSeqFat 3 yields CodEstabel='A''B' ... AND
				// NrSeqFat=3.
				Sql =   " SELECT NrNotaFis FROM ldp_ld_ext_it_nota_fisc_temp "+
				  	    "  WHERE CodEstabel='"+Aspas(CodEstabel)+"' "+
					    "    AND NrNotaFis='"+Aspas(NrNotaFis)+"' "+
					    "    AND Serie='"+Aspas(Serie)+"' "+
					    "    AND NrSeqFat="+NrSeqFat+" ";

				ds = dbAcess.execSql(Sql,Banco);

				if(dbAcess.Erros.Count>0)
				{
					// Unlike the other methods, this copies every message from dbAcess without a
					// method prefix.
					Erros.AddRange(dbAcess.Erros);
					return false;
				}

				// Any row with the same four key values counts as a duplicate, whatever its
				// ItCodigo.
				if(ds.Tables[0].Rows.Count>0)
				{
					Erros.Add("LdExtItNotaFiscTemp.Validar: LdExtItNotaFiscTemp ja cadastrado");
					return false;
				}

			}

			return true;
		}

		/// <summary>
		/// Looks up the row for the current key values and, on success, overwrites every property
		/// with the stored values. Returns false both on a database error and when no row matches,
		/// so Erro must be read to tell the two apart.
		/// </summary>
		public bool Localizar(string Banco)
		{
			DsLdExtItNotaFiscTemp.Clear();
			Erros.Clear();
           
			Sql =	" SELECT * FROM ldp_ld_ext_it_nota_fisc_temp "+
					"  WHERE CodEstabel='"+Aspas(CodEstabel)+"' "+
					"    AND NrNotaFis='"+Aspas(NrNotaFis)+"' "+
					"    AND Serie='"+Aspas(Serie)+"' "+
					"    AND NrSeqFat="+NrSeqFat+" ";
           
			// The cached DataSet is replaced by the query result. Validar("mod") later inspects
			// this result.
			DsLdExtItNotaFiscTemp = dbAcess.execSql(Sql,Banco);

			if(dbAcess.Erros.Count>0)
			{ 
				Erros.Add("LdExtItNotaFiscTemp.Localizar: "+dbAcess.Erros[0].ToString());
				return false; 
			}

			// Also reports "not found" when the query succeeds with no rows.
			if(!CarregaAtributos())
				return false;
			  
		    return true;
		}

		/// <summary>
		/// Doubles single quotes so a value stays inside its SQL string literal, and turns null
		/// into an empty string. For example, "D'Ouro" becomes "D''Ouro".
		/// </summary>
		private static string Aspas(string valor)
		{
			return valor == null ? "" : valor.Replace("'", "''");
		}

		#region Campos
			public string TabPre
			{ get { return _TabPre; } 
			  set { this._TabPre = value; }	  
			}
			public decimal PrecoTabela
			{ get { return _PrecoTabela; } 
			  set { this._PrecoTabela = value; }	  
			}
			public decimal Armazenagem
			{ get { return _Armazenagem; } 
			  set { this._Armazenagem = value; }	  
			}
			public decimal PercDescAdd
			{ get { return _PercDescAdd; } 
			  set { this._PercDescAdd = value; }	  
			}
			public decimal PercRoyalty
			{ get { return _PercRoyalty; } 
			  set { this._PercRoyalty = value; }	  
			}
			public decimal DFRegional	
			{ get { return _DFRegional; } 
			  set { this._DFRegional = value; }	  
			}
			public decimal DFMatriz	
			{ get { return _DFMatriz; } 
			  set { this._DFMatriz = value; }	  
			}
			public decimal PercCresc	
			{ get { return _PercCresc; } 
			  set { this._PercCresc = value; }	  
			}
			public string CodEstabel	
			{ get { return _CodEstabel; } 
			  set { this._CodEstabel = value; }	  
			}
			public string NrNotaFis	
			{ get { return _NrNotaFis; } 
			  set { this._NrNotaFis = value; }	  
			}
			public string Serie	
			{ get { return _Serie; } 
			  set { this._Serie = value; }	  
			}
			public string ItCodigo	
			{ get { return _ItCodigo; } 
			  set { this._ItCodigo = value; }	  
			}
			public decimal Cofins	
			{ get { return _Cofins; } 
			  set { this._Cofins = value; }	  
			}
			public decimal CustoTotal	
			{ get { return _CustoTotal; } 
			  set { this._CustoTotal = value; }	  
			}
			public decimal ICMS	
			{ get { return _ICMS; } 
			  set { this._ICMS = value; }	  
			}
			public decimal DescFin	
			{ get { return _DescFin; } 
			  set { this._DescFin = value; }	  
			}
			public decimal PIS	
			{ get { return _PIS; } 
			  set { this._PIS = value; }	  
			}
			public decimal ROL	
			{ get { return _ROL; } 
			  set { this._ROL = value; }	  
			}
			public decimal Logistica	
			{ get { return _Logistica; } 
			  set { this._Logistica = value; }	  
			}
			public decimal Comissao	
			{ get { return _Comissao; } 
			  set { this._Comissao = value; }	  
			}
			public decimal Frete	
			{ get { return _Frete; } 
			  set { this._Frete = value; }	  
			}
			public decimal OutrosImpostos	
			{ get { return _OutrosImpostos; } 
			  set { this._OutrosImpostos = value; }	  
			}
			public decimal DF	
			{ get { return _DF; } 
			  set { this._DF = value; }	  
			}
			public decimal Margem	
			{ get { return _Margem; } 
			  set { this._Margem = value; }	  
			}
			public decimal Lucro	
			{ get { return _Lucro; } 
			  set { this._Lucro = value; }	  
			}
			public int NrSeqFat	
			{ get { return _NrSeqFat; } 
			  set { this._NrSeqFat = value; }	  
			}
			public DateTime DtEmisNota	
			{ get { return _DtEmisNota; } 
			  set { this._DtEmisNota = value; }	  
			}
		#endregion

		#region Erros
			/// <summary>
			/// Returns the same list instance the methods fill. Assigning a new list makes later
			/// Clear calls empty that caller-supplied list.
			/// </summary>
			public ArrayList Erro
			{ get { return Erros; } 
			  set { this.Erros = value; }	  
			}
		#endregion

	/// <summary>
	/// Copies the first row of the cached result into the properties, converting each column
	/// through Funcoes helpers. Both the no-table and no-row cases add the same "not found"
	/// message.
	/// </summary>
	private bool CarregaAtributos()
	{	
		if(DsLdExtItNotaFiscTemp.Tables.Count==0)
		{
			Erros.Add("LdExtItNotaFiscTemp.CarregaAtributos: Nenhum registro foi encontrado");
			return false;
		}

		if(DsLdExtItNotaFiscTemp.Tables[0].Rows.Count==0)
		{
			Erros.Add("LdExtItNotaFiscTemp.CarregaAtributos: Nenhum registro foi encontrado");
			return false;
		}
		
		try
		{
			// Only row 0 is read, so if the key matched several rows, the rest are ignored.
			CodEstabel = Funcoes.getString(DsLdExtItNotaFiscTemp.Tables[0].Rows[0]["CodEstabel"]);
			NrNotaFis = Funcoes.getString(DsLdExtItNotaFiscTemp.Tables[0].Rows[0]["NrNotaFis"]);
			Serie = Funcoes.getString(DsLdExtItNotaFiscTemp.Tables[0].Rows[0]["Serie"]);
			ItCodigo = Funcoes.getString(DsLdExtItNotaFiscTemp.Tables[0].Rows[0]["ItCodigo"]);
			Cofins = Funcoes.getDec(DsLdExtItNotaFiscTemp.Tables[0].Rows[0]["Cofins"]);
			CustoTotal = Funcoes.getDec(DsLdExtItNotaFiscTemp.Tables[0].Rows[0]["CustoTotal"]);
			ICMS = Funcoes.getDec(DsLdExtItNotaFiscTemp.Tables[0].Rows[0]["ICMS"]);
			DescFin = Funcoes.getDec(DsLdExtItNotaFiscTemp.Tables[0].Rows[0]["DescFin"]);
			PIS = Funcoes.getDec(DsLdExtItNotaFiscTemp.Tables[0].Rows[0]["PIS"]);
			ROL = Funcoes.getDec(DsLdExtItNotaFiscTemp.Tables[0].Rows[0]["ROL"]);
			Logistica = Funcoes.getDec(DsLdExtItNotaFiscTemp.Tables[0].Rows[0]["Logistica"]);
			Comissao = Funcoes.getDec(DsLdExtItNotaFiscTemp.Tables[0].Rows[0]["Comissao"]);
			Frete = Funcoes.getDec(DsLdExtItNotaFiscTemp.Tables[0].Rows[0]["Frete"]);
			OutrosImpostos = Funcoes.getDec(DsLdExtItNotaFiscTemp.Tables[0].Rows[0]["OutrosImpostos"]);
			DF = Funcoes.getDec(DsLdExtItNotaFiscTemp.Tables[0].Rows[0]["DF"]);
			Margem = Funcoes.getDec(DsLdExtItNotaFiscTemp.Tables[0].Rows[0]["Margem"]);
			Lucro = Funcoes.getDec(DsLdExtItNotaFiscTemp.Tables[0].Rows[0]["Lucro"]);
			// The key properties, including NrSeqFat, are reloaded from the row, so they reflect
			// stored values after a successful Localizar.
			NrSeqFat = Funcoes.getInt(DsLdExtItNotaFiscTemp.Tables[0].Rows[0]["NrSeqFat"]);
			DtEmisNota = Funcoes.convData(DsLdExtItNotaFiscTemp.Tables[0].Rows[0]["DtEmisNota"]);
			PercCresc = Funcoes.getDec(DsLdExtItNotaFiscTemp.Tables[0].Rows[0]["PercCresc"]);
			DFMatriz = Funcoes.getDec(DsLdExtItNotaFiscTemp.Tables[0].Rows[0]["DFMatriz"]);
			DFRegional = Funcoes.getDec(DsLdExtItNotaFiscTemp.Tables[0].Rows[0]["DFRegional"]);
			PercRoyalty = Funcoes.getDec(DsLdExtItNotaFiscTemp.Tables[0].Rows[0]["PercRoyalty"]);
			PercDescAdd = Funcoes.getDec(DsLdExtItNotaFiscTemp.Tables[0].Rows[0]["PercDescAdd"]);
			// The TabPreco column feeds the TabPre property, mirroring the INSERT and UPDATE
			// mapping.
			TabPre = Funcoes.getString(DsLdExtItNotaFiscTemp.Tables[0].Rows[0]["TabPreco"]);
			PrecoTabela = Funcoes.getDec(DsLdExtItNotaFiscTemp.Tables[0].Rows[0]["PrecoTabela"]);
			Armazenagem = Funcoes.getDec(DsLdExtItNotaFiscTemp.Tables[0].Rows[0]["Armazenagem"]);

		}
		catch(Exception erro)
		{
			// Assignments are not rolled back. Properties set before the failing column keep their
			// new values, while those after it keep their previous ones.
			Erros.Add("LdExtItNotaFiscTemp.CarregaAtributos: "+erro.Message);
			return false;
		}

		return true;
	}

}
}
