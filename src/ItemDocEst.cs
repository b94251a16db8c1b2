/*
 * Keeps one row of ldp_item_doc_est in public properties and keeps it in step with the database
 * named by Banco. IncluiDados is the usual entry point. It cuts a fixed-width "Dados" string into
 * the five key fields and deletes the row when Operacao is "D". Otherwise it calls Localizar,
 * reads the remaining fields and then inserts or updates. Localizar fills DsItemDocEst and copies
 * its first row into the properties through CarregaAtributos, and Modificar refuses to run until
 * that lookup has found a row. Each method reports failure by returning false and leaving messages
 * in Erros, readable through Erro.
 */
using System;
using System.Data;
using System.Collections;
using Util;
using dba;

namespace Tabelas
{
	public class ItemDocEst
	{
		/// <summary>
		/// Shared SQL buffer. Validar("add") overwrites it with its SELECT, which is why Incluir
		/// builds its INSERT only after Validar returns.
		/// </summary>
		private string Sql = "";
		private DbAcesso dbAcess = new DbAcesso();
		/// <summary>
		/// Result of the last Localizar. Validar("mod") needs it to hold a table with at least one
		/// row, and CarregaAtributos reads its first row.
		/// </summary>
		private DataSet DsItemDocEst = new DataSet();
		/// <summary>
		/// Cleared at the start of each public operation, so it holds only messages from the latest
		/// call. Database errors are usually copied in with the failing method's name as a prefix.
		/// </summary>
		private ArrayList Erros = new ArrayList();
		private Funcoes Funcoes = new Funcoes();
		private string _NroDocto = "";
		private string _SerieDocto = "";
		private string _NatOperacao = "";
		private string _ItCodigo = "";
		private string _ContaContabil = "";
		private string _NroComp = "";
		private string _SerieComp = "";
		private string _NatComp = "";
		private int _CodEmitente = 0;
		private int _Sequencia = 0;
        private decimal _PrecoUnit = 0;
		private decimal _Quantidade = 0;

		/// <summary>
		/// Inserts all twelve columns as parameters once Validar("add") confirms that no row shares
		/// the five-field key (NroDocto, SerieDocto, CodEmitente, NatOperacao, Sequencia). Only the
		/// first database error is kept in Erros.
		/// </summary>
		public bool Incluir(string Banco)
		{
			Erros.Clear();
			if (!Validar("add", Banco)) {return false;} 

			Sql = " INSERT INTO ldp_item_doc_est ";
			Sql = Sql + "(NroDocto,SerieDocto,NatOperacao,ItCodigo,CodEmitente,Sequencia,PrecoUnit,Quantidade,ContaContabil,NroComp,SerieComp,NatComp) ";
			Sql = Sql + "VALUES ";
			Sql = Sql + "(@NroDocto,@SerieDocto,@NatOperacao,@ItCodigo,@CodEmitente,@Sequencia,@PrecoUnit,@Quantidade,@ContaContabil,@NroComp,@SerieComp,@NatComp) ";
			dbAcess.addParam("@NroDocto", NroDocto);
			dbAcess.addParam("@SerieDocto", SerieDocto);
			dbAcess.addParam("@NatOperacao", NatOperacao);
			dbAcess.addParam("@ItCodigo", ItCodigo);
			dbAcess.addParam("@CodEmitente", CodEmitente);
			dbAcess.addParam("@Sequencia", Sequencia);
			dbAcess.addParam("@PrecoUnit", PrecoUnit);
			dbAcess.addParam("@Quantidade", Quantidade);
			dbAcess.addParam("@ContaContabil", ContaContabil);
			dbAcess.addParam("@NroComp", NroComp);
			dbAcess.addParam("@SerieComp", SerieComp);
			dbAcess.addParam("@NatComp", NatComp);
			dbAcess.execQueryUpdate(Sql, Banco);

			if (dbAcess.Erros.Count > 0)
			{
				Erros.Add("ItemDocEst.Incluir: " + dbAcess.Erros[0].ToString());
				return false;
			}
			return true;
		}

		/// <summary>
		/// Updates the seven non-key columns of the row matched by the five key properties. The
		/// WHERE uses the current property values, so changing a key property after Localizar
		/// targets a different row than the one located.
		/// </summary>
		public bool Modificar(string Banco)
		{
			Erros.Clear();
			if (!Validar("mod", Banco)) {return false;} 

			Sql = " UPDATE ldp_item_doc_est SET  ";
			Sql = Sql + "ItCodigo=@ItCodigo,PrecoUnit=@PrecoUnit,Quantidade=@Quantidade,ContaContabil=@ContaContabil,NroComp=@NroComp,SerieComp=@SerieComp,NatComp=@NatComp ";
			Sql = Sql + " WHERE ";
			Sql = Sql + "NroDocto=@NroDocto AND SerieDocto=@SerieDocto AND CodEmitente=@CodEmitente "; 
            Sql = Sql + "  AND NatOperacao=@NatOperacao AND Sequencia=@Sequencia ";

			dbAcess.addParam("@NroDocto", NroDocto);
			dbAcess.addParam("@SerieDocto", SerieDocto);
			dbAcess.addParam("@NatOperacao", NatOperacao);
			dbAcess.addParam("@ItCodigo", ItCodigo);
			dbAcess.addParam("@CodEmitente", CodEmitente);
			dbAcess.addParam("@Sequencia", Sequencia);
			dbAcess.addParam("@PrecoUnit", PrecoUnit);
			dbAcess.addParam("@Quantidade", Quantidade);
			dbAcess.addParam("@ContaContabil", ContaContabil);
			dbAcess.addParam("@NroComp", NroComp);
			dbAcess.addParam("@SerieComp", SerieComp);
			dbAcess.addParam("@NatComp", NatComp);
			dbAcess.execQueryUpdate(Sql, Banco);

			if (dbAcess.Erros.Count > 0)
			{
				Erros.Add("ItemDocEst.Modificar: " + dbAcess.Erros[0].ToString());
				return false;
			}
			return true;
		}

        /// <summary>
        /// Validar("del") makes no checks, so the delete runs on whatever key the properties hold.
        /// Only the five key parameters are bound.
        /// </summary>
        public bool Excluir(string Banco)
		{
			Erros.Clear();
			if (!Validar("del", Banco)) {return false;} 

			Sql = " DELETE FROM ldp_item_doc_est ";
            Sql = Sql + " WHERE ";
			Sql = Sql + "NroDocto=@NroDocto AND SerieDocto=@SerieDocto AND CodEmitente=@CodEmitente "; 
            Sql = Sql + "  AND NatOperacao=@NatOperacao AND Sequencia=@Sequencia ";
			dbAcess.addParam("@NroDocto", NroDocto);
			dbAcess.addParam("@SerieDocto", SerieDocto);
			dbAcess.addParam("@NatOperacao", NatOperacao);
			dbAcess.addParam("@CodEmitente", CodEmitente);
			dbAcess.addParam("@Sequencia", Sequencia);
			dbAcess.execQueryUpdate(Sql, Banco);

			if (dbAcess.Erros.Count > 0)
			{
				Erros.Add("ItemDocEst.Excluir: " + dbAcess.Erros[0].ToString());
				return false;
			}
			return true;
		}

		/// <summary>
		/// Doubles each single quote so the value can sit inside a quoted SQL literal; for example,
		/// O'B becomes O''B. Null becomes an empty string.
		/// </summary>
		private static string TextoSql(string Valor)
		{
			if (Valor == null) {return "";}
			return Valor.Replace("'", "''");
		}

		/// <summary>
		/// "mod" demands a prior successful Localizar. "add" queries the key and fails on any hit.
		/// Any other Status, such as "del", passes.
		/// </summary>
		private bool Validar(string Status, string Banco)
		{
			Erros.Clear();
			if (Status == "mod")
			{
				if (DsItemDocEst.Tables.Count == 0)
				{
					Erros.Add("ItemDocEst.Validar: O Metodo Localizar deve ser executado antes do Modificar");
					return false;
				}

				if (DsItemDocEst.Tables[0].Rows.Count == 0)
				{
					Erros.Add("ItemDocEst.Validar: ItemDocEst nao encontrado");
					return false;
				}
			}

			if (Status == "add")
			{
				DataSet Ds = new DataSet();
				// This query binds no parameters. Strings are escaped by TextoSql and the two
				// integers are appended as digits.
				Sql = "SELECT NroDocto FROM ldp_item_doc_est ";
				
				Sql = Sql + " WHERE ";
				Sql = Sql + "NroDocto='" + TextoSql(NroDocto) + "' " +
										"AND SerieDocto='" + TextoSql(SerieDocto) + "' " +
										"AND CodEmitente=" + CodEmitente + " " +
										"AND NatOperacao='" + TextoSql(NatOperacao) + "' " +
										"AND Sequencia=" + Sequencia + " ";

				Ds = dbAcess.execSql(Sql, Banco);

				if (dbAcess.Erros.Count > 0)
				{
					// Here all database errors are copied without a prefix, unlike the other
					// methods, which keep only the first one.
					Erros.AddRange(dbAcess.Erros);
					return false;
				}

				// Assumes execSql returned at least one table whenever it reported no error.
				if (Ds.Tables[0].Rows.Count > 0)
				{
					Erros.Add("ItemDocEst.Validar: ItemDocEst ja cadastrado");
					return false;
				}
			}

			return true;
		}

		/// <summary>
		/// Clears DsItemDocEst and Erros, selects by the five key properties, then lets
		/// CarregaAtributos overwrite every property from the first row. Returns false both on a
		/// database error and when nothing matches.
		/// </summary>
		public bool Localizar(string Banco)
		{
			DsItemDocEst.Clear();
			Erros.Clear();

            Sql = "SELECT * FROM ldp_item_doc_est ";
			Sql = Sql + " WHERE ";
			Sql = Sql + "NroDocto='" + TextoSql(NroDocto) + "' " +
									"AND SerieDocto='" + TextoSql(SerieDocto) + "' " +
									"AND CodEmitente=" + CodEmitente + " " +
									"AND NatOperacao='" + TextoSql(NatOperacao) + "' " +
									"AND Sequencia=" + Sequencia + " ";

			DsItemDocEst = dbAcess.execSql(Sql, Banco);

			if (dbAcess.Erros.Count > 0)
			{
				Erros.Add("ItemDocEst.Localizar: " + dbAcess.Erros[0].ToString());
				return false;
			}

			if (!CarregaAtributos()){return false;}

			return true;
		}

        /// <summary>
        /// Key layout of Dados (zero-based start, length): NroDocto 0,16; SerieDocto 16,5;
        /// CodEmitente 21,9; NatOperacao 30,6; Sequencia 36,5. A string shorter than 41 characters
        /// makes Substring throw, which is caught below.
        /// </summary>
        public bool IncluiDados(DataRow drDados, string Banco)
		{
			bool Existe = false;

			try
			{
				NroDocto = Funcoes.getStringArquivo(drDados["Dados"].ToString().Substring(0,16));
				SerieDocto = Funcoes.getStringArquivo(drDados["Dados"].ToString().Substring(16,5));
				CodEmitente = Funcoes.getInt(drDados["Dados"].ToString().Substring(21,9));
				NatOperacao = Funcoes.getStringArquivo(drDados["Dados"].ToString().Substring(30,6));
				Sequencia = Funcoes.getInt(drDados["Dados"].ToString().Substring(36,5));
			}
			catch(Exception Ex)
			{
				// Erro is the same list as Erros, so this clears this object's earlier messages
				// before recording the parse error.
				Erro.Clear();
				Erro.Add("ItemDocEst.IncluiDados: " + Ex.Message.ToString());
				return false;
			}

			// A delete needs only the key, so the rest of Dados is never read and a 41-character
			// record is enough.
			if (drDados["Operacao"].ToString() == "D")
			{
				if (!Excluir(Banco)){return false;}

				return true;
			}
            
			// Localizar loads the stored row into the properties, and the parsing below runs
			// afterwards so the file's values replace the stored ones. A failed lookup leaves
			// messages in Erros, but Incluir clears them.
			if (Localizar(Banco)) {Existe = true;}

			// Remaining layout: ItCodigo 41,16; PrecoUnit 57,13; Quantidade 70,13; ContaContabil
			// 83,17; NroComp 100,16; SerieComp 116,5; NatComp 121,6. Dados must therefore hold at
			// least 127 characters on this path.
			try
			{
				ItCodigo			= Funcoes.getStringArquivo		(drDados["Dados"].ToString().Substring(41,16));
				PrecoUnit			= Funcoes.getDec	(drDados["Dados"].ToString().Substring(57,13));
				Quantidade			= Funcoes.getDec	(drDados["Dados"].ToString().Substring(70,13));
				ContaContabil		= Funcoes.getStringArquivo		(drDados["Dados"].ToString().Substring(83,17));
				NroComp		        = Funcoes.getString		(drDados["Dados"].ToString().Substring(100,16));
				SerieComp			= Funcoes.getString		(drDados["Dados"].ToString().Substring(116,5));
				NatComp		        = Funcoes.getString		(drDados["Dados"].ToString().Substring(121,6));
				
			}
			catch(Exception Ex)
			{
				Erro.Add("ItemDocEst.IncluiDados: " + Ex.Message.ToString());
				return false;
			}

			// Modificar passes its check because the successful Localizar left a row in
			// DsItemDocEst.
			if (!Existe)
			{
				if (!Incluir(Banco)){return false;}
			}
			else
			{
				if (!Modificar(Banco)){return false;}
			}
			return true;
		}

		public string NatComp
		{
			get {return _NatComp;}
			set {_NatComp = value;}
		}

		public string SerieComp
		{
			get {return _SerieComp;}
			set {_SerieComp = value;}
		}

		public string NroComp
		{
			get {return _NroComp;}
			set {_NroComp = value;}
		}

		public string ContaContabil
		{
			get {return _ContaContabil;}
			set {_ContaContabil = value;}
		}

		public string NroDocto
		{
			get {return _NroDocto;}
			set {_NroDocto = value;}
		}

		public string SerieDocto
		{
			get {return _SerieDocto;}
			set {_SerieDocto = value;}
		}

		public string NatOperacao
		{
			get {return _NatOperacao;}
			set {_NatOperacao = value;}
		}

		public string ItCodigo
		{
			get {return _ItCodigo;}
			set {_ItCodigo = value;}
		}

		public int CodEmitente
		{
			get {return _CodEmitente;}
			set {_CodEmitente = value;}
		}

		public int Sequencia
		{
			get {return _Sequencia;}
			set {_Sequencia = value;}
		}

        public decimal PrecoUnit
		{
			get {return _PrecoUnit;}
			set {_PrecoUnit = value;}
		}

		public decimal Quantidade
		{
			get {return _Quantidade;}
			set {_Quantidade = value;}
		}

		/// <summary>
		/// Returns the live list, which the next operation clears. Assigning a new list makes all
		/// later messages go to it.
		/// </summary>
		public ArrayList Erro
		{
			get {return Erros;}
			set {Erros = value;}
		}

		/// <summary>
		/// Reloads the first matching row into the properties.
		/// </summary>
		private bool CarregaAtributos()
		{
			// Both empty cases give the same message, whether execSql returned no table or a table
			// with no rows.
			if (DsItemDocEst.Tables.Count == 0)
			{
				Erros.Add("ItemDocEst.CarregaAtributos: Nenhum registro foi encontrado");
				return false;
			}
			if (DsItemDocEst.Tables[0].Rows.Count == 0)
			{
				Erros.Add("ItemDocEst.CarregaAtributos: Nenhum registro foi encontrado");
				return false;
			}

			// A missing column or a failing conversion is caught and reported. Properties set
			// before the failure keep their new values.
			try
			{
				NroDocto        = Funcoes.getString   (DsItemDocEst.Tables[0].Rows[0]["NroDocto"]);
				SerieDocto		= Funcoes.getString   (DsItemDocEst.Tables[0].Rows[0]["SerieDocto"]);
                NatOperacao     = Funcoes.getString   (DsItemDocEst.Tables[0].Rows[0]["NatOperacao"]);
				ItCodigo		= Funcoes.getString   (DsItemDocEst.Tables[0].Rows[0]["ItCodigo"]);
                CodEmitente		= Funcoes.getInt      (DsItemDocEst.Tables[0].Rows[0]["CodEmitente"]);
				Sequencia       = Funcoes.getInt      (DsItemDocEst.Tables[0].Rows[0]["Sequencia"]);
                PrecoUnit		= Funcoes.getDec      (DsItemDocEst.Tables[0].Rows[0]["PrecoUnit"]);
				Quantidade		= Funcoes.getDec      (DsItemDocEst.Tables[0].Rows[0]["Quantidade"]);
				ContaContabil	= Funcoes.getString   (DsItemDocEst.Tables[0].Rows[0]["ContaContabil"]);
				NroComp			= Funcoes.getString   (DsItemDocEst.Tables[0].Rows[0]["NroComp"]);
				SerieComp		= Funcoes.getString   (DsItemDocEst.Tables[0].Rows[0]["SerieComp"]);
				NatComp			= Funcoes.getString   (DsItemDocEst.Tables[0].Rows[0]["NatComp"]);
			}
			catch(Exception Ex)
			{
				Erros.Add("ItemDocEst.CarregaAtributos: " + Ex.Message);
				return false;
			}
			return true;
		}
	}
}
