/*
 * Keeps one row of ldp_movto_estoq in public properties, identified only by NrTrans, and keeps it
 * in step with the database named by Banco. IncluiDados reads NrTrans from the first nine
 * characters of a fixed-width "Dados" string and deletes the row when Operacao is "D". Otherwise
 * it calls Localizar, parses the other nineteen fields and then inserts or updates. Localizar
 * stores its result in DsMovtoEstoq and copies the first row into the properties, and Modificar
 * refuses to run until that lookup has found a row. Failures return false and leave messages in
 * Erros, exposed as Erro.
 */
using System;
using System.Data;
using System.Collections;
using Util;
using dba;

namespace Tabelas
{
	public class MovtoEstoq
	{
		/// <summary>
		/// Shared SQL buffer. Validar("add") writes its SELECT here first, so Incluir builds the
		/// INSERT only after Validar returns.
		/// </summary>
		private string Sql = "";
		private DbAcesso dbAcess = new DbAcesso();
		/// <summary>
		/// Result of the last Localizar, read by both Validar("mod") and CarregaAtributos.
		/// </summary>
		private DataSet DsMovtoEstoq = new DataSet();
		/// <summary>
		/// Cleared at the start of each public operation, so it holds only the latest call's
		/// messages.
		/// </summary>
		private ArrayList Erros = new ArrayList();
		private Funcoes Funcoes = new Funcoes();
		private string _CodEstabel = "";
		private string _ItCodigo = "";
		private string _ScCodigo = "";
		private string _CtCodigo = "";
		private string _NroDocto = "";
		private string _CodDepos = "";
		private string _CodLocaliz = "";
		private string _CodEspec = "";
		private string _NatOperacao = "";
		/// <summary>
		/// Holds default(DateTime) until IncluiDados, CarregaAtributos or the property sets it.
		/// </summary>
		private DateTime _DtTrans;
		private int _EspDocto = 0;
		private int _CodEmitente = 0;
		private int _TipoTrans = 0;
        private int _NrTrans = 0;
        private int _NrOrdProdu = 0;
        private decimal _ValorNota = 0;
		private decimal _Quantidade = 0;
		private decimal _ValorMatM = 0;
		private decimal _ValorMobM = 0;
		private decimal _ValorGgfM = 0;

		/// <summary>
		/// Inserts all twenty columns as parameters once Validar("add") finds no row with the same
		/// NrTrans. Only the first database error is kept.
		/// </summary>
		public bool Incluir(string Banco)
		{
			Erros.Clear();
			if (!Validar("add", Banco)) {return false;} 

			Sql = " INSERT INTO ldp_movto_estoq ";
			Sql = Sql + "(CodEstabel,ItCodigo,ScCodigo,CtCodigo,NroDocto,EspDocto,CodEmitente,TipoTrans, ";
			Sql = Sql + "NrOrdProdu,DtTrans,ValorNota,Quantidade,NrTrans,ValorMatM,ValorMobM,ValorGgfM,CodDepos,CodLocaliz,CodEspec,NatOperacao) ";
            Sql = Sql + "VALUES ";
			Sql = Sql + "(@CodEstabel,@ItCodigo,@ScCodigo,@CtCodigo,@NroDocto,@EspDocto,@CodEmitente,@TipoTrans, ";
            Sql = Sql + "@NrOrdProdu,@DtTrans,@ValorNota,@Quantidade,@NrTrans,@ValorMatM,@ValorMobM,@ValorGgfM,@CodDepos,@CodLocaliz,@CodEspec,@NatOperacao) ";
			dbAcess.addParam("@CodEstabel", CodEstabel);
			dbAcess.addParam("@ItCodigo", ItCodigo);
			dbAcess.addParam("@ScCodigo", ScCodigo);
			dbAcess.addParam("@CtCodigo", CtCodigo);
			dbAcess.addParam("@NroDocto", NroDocto);
			dbAcess.addParam("@EspDocto", EspDocto);
			dbAcess.addParam("@CodEmitente", CodEmitente);
			dbAcess.addParam("@TipoTrans", TipoTrans);
            dbAcess.addParam("@NrOrdProdu", NrOrdProdu);
			dbAcess.addParam("@DtTrans", DtTrans);
			dbAcess.addParam("@ValorNota", ValorNota);
			dbAcess.addParam("@Quantidade", Quantidade);
			dbAcess.addParam("@NrTrans", NrTrans);
			dbAcess.addParam("@ValorMatM", ValorMatM);
			dbAcess.addParam("@ValorMobM", ValorMobM);
			dbAcess.addParam("@ValorGgfM", ValorGgfM);
			dbAcess.addParam("@CodDepos", CodDepos);
			dbAcess.addParam("@CodLocaliz", CodLocaliz);
			dbAcess.addParam("@CodEspec", CodEspec);
			dbAcess.addParam("@NatOperacao", NatOperacao);
			dbAcess.execQueryUpdate(Sql, Banco);

			if (dbAcess.Erros.Count > 0)
			{
				Erros.Add("MovtoEstoq.Incluir: " + dbAcess.Erros[0].ToString());
				return false;
			}
			return true;
		}

		/// <summary>
		/// Rewrites every other column of the row whose NrTrans matches the property. NrTrans is
		/// bound but used only in the WHERE, so the key cannot change through this method.
		/// </summary>
		public bool Modificar(string Banco)
		{
			Erros.Clear();
			if (!Validar("mod", Banco)) {return false;} 

			Sql = " UPDATE ldp_movto_estoq SET  ";
			Sql = Sql + "CodEstabel=@CodEstabel,ItCodigo=@ItCodigo,DtTrans=@DtTrans,EspDocto=@EspDocto, ";
			Sql = Sql + "ScCodigo=@ScCodigo,CtCodigo=@CtCodigo,NroDocto=@NroDocto, ";
			Sql = Sql + "CodEmitente=@CodEmitente,TipoTrans=@TipoTrans,NrOrdProdu=@NrOrdProdu, ";
			Sql = Sql + "ValorNota=@ValorNota,Quantidade=@Quantidade,ValorMatM=@ValorMatM, ";
            Sql = Sql + "ValorMobM=@ValorMobM,ValorGgfM=@ValorGgfM,CodDepos=@CodDepos,CodLocaliz=@CodLocaliz,CodEspec=@CodEspec,NatOperacao=@NatOperacao ";
            Sql = Sql + " WHERE ";
			Sql = Sql + " NrTrans=@NrTrans ";
			dbAcess.addParam("@CodEstabel", CodEstabel);
			dbAcess.addParam("@ItCodigo", ItCodigo);
			dbAcess.addParam("@ScCodigo", ScCodigo);
			dbAcess.addParam("@CtCodigo", CtCodigo);
			dbAcess.addParam("@NroDocto", NroDocto);
			dbAcess.addParam("@EspDocto", EspDocto);
			dbAcess.addParam("@CodEmitente", CodEmitente);
			dbAcess.addParam("@TipoTrans", TipoTrans);
			dbAcess.addParam("@NrOrdProdu", NrOrdProdu);
			dbAcess.addParam("@DtTrans", DtTrans);
			dbAcess.addParam("@ValorNota", ValorNota);
			dbAcess.addParam("@Quantidade", Quantidade);
			dbAcess.addParam("@NrTrans", NrTrans);
			dbAcess.addParam("@ValorMatM", ValorMatM);
			dbAcess.addParam("@ValorMobM", ValorMobM);
			dbAcess.addParam("@ValorGgfM", ValorGgfM);
			dbAcess.addParam("@CodDepos", CodDepos);
			dbAcess.addParam("@CodLocaliz", CodLocaliz);
			dbAcess.addParam("@CodEspec", CodEspec);
			dbAcess.addParam("@NatOperacao", NatOperacao);
			dbAcess.execQueryUpdate(Sql, Banco);

			if (dbAcess.Erros.Count > 0)
			{
				Erros.Add("MovtoEstoq.Modificar: " + dbAcess.Erros[0].ToString());
				return false;
			}
			return true;
		}

		/// <summary>
		/// Deletes by NrTrans alone. Validar("del") makes no check, so the property's current
		/// value, 0 if never set, is used as is.
		/// </summary>
		public bool Excluir(string Banco)
		{
			Erros.Clear();
			if (!Validar("del", Banco)) {return false;} 

			Sql = " DELETE FROM ldp_movto_estoq ";
			Sql = Sql + " WHERE ";
			Sql = Sql + " NrTrans=@NrTrans ";
			dbAcess.addParam("@NrTrans", NrTrans);
			dbAcess.execQueryUpdate(Sql, Banco);

			if (dbAcess.Erros.Count > 0)
			{
				Erros.Add("MovtoEstoq.Excluir: " + dbAcess.Erros[0].ToString());
				return false;
			}
			return true;
		}

		/// <summary>
		/// "mod" needs a prior successful Localizar. "add" fails when any row already has this
		/// NrTrans. Other Status values, such as "del", pass.
		/// </summary>
		private bool Validar(string Status, string Banco)
		{
			Erros.Clear();
			if (Status == "mod")
			{
				if (DsMovtoEstoq.Tables.Count == 0)
				{
					Erros.Add("MovtoEstoq.Validar: O Metodo Localizar deve ser executado antes do Modificar");
					return false;
				}

				if (DsMovtoEstoq.Tables[0].Rows.Count == 0)
				{
					Erros.Add("MovtoEstoq.Validar: MovtoEstoq nao encontrado");
					return false;
				}
			}

			if (Status == "add")
			{
				DataSet Ds = new DataSet();
				Sql = "SELECT CodEstabel FROM ldp_movto_estoq ";
                Sql = Sql + " WHERE ";
				// NrTrans is an int, so it is appended as digits without quoting or escaping.
				Sql = Sql + " NrTrans=" + NrTrans.ToString() + " ";
				Ds = dbAcess.execSql(Sql, Banco);

				if (dbAcess.Erros.Count > 0)
				{
					// All database errors are copied here without a prefix, unlike the single
					// prefixed message kept elsewhere.
					Erros.AddRange(dbAcess.Erros);
					return false;
				}

				// Relies on execSql returning a table whenever it reported no error.
				if (Ds.Tables[0].Rows.Count > 0)
				{
					Erros.Add("MovtoEstoq.Validar: MovtoEstoq ja cadastrado");
					return false;
				}
			}

			return true;
		}

		/// <summary>
		/// Clears the previous result and messages, selects the row by NrTrans and loads it through
		/// CarregaAtributos. Returns false both on a database error and when no row exists.
		/// </summary>
		public bool Localizar(string Banco)
		{
			DsMovtoEstoq.Clear();
			Erros.Clear();

			Sql = "SELECT * FROM ldp_movto_estoq ";
			Sql = Sql + " WHERE ";
			Sql = Sql + " NrTrans=" + NrTrans.ToString() + " ";
			DsMovtoEstoq = dbAcess.execSql(Sql, Banco);

			if (dbAcess.Erros.Count > 0)
			{
				Erros.Add("MovtoEstoq.Localizar: " + dbAcess.Erros[0].ToString());
				return false;
			}

			if (!CarregaAtributos()){return false;}

			return true;
		}

		/// <summary>
		/// NrTrans takes characters 0 to 8. A Dados string shorter than nine characters makes
		/// Substring throw, which is caught and reported.
		/// </summary>
		public bool IncluiDados(DataRow drDados, string Banco)
		{
			bool Existe = false;

			try
			{
				NrTrans = Funcoes.getInt(drDados["Dados"].ToString().Substring(0,9));
			}
			catch(Exception Ex)
			{
				// Erro and Erros are the same list, so this clears earlier messages before
				// recording the parse error.
				Erro.Clear();
				Erro.Add("Ext-MovtoEstoq.IncluiDados: " + Ex.Message.ToString());
				return false;
			}

			// A delete needs only NrTrans, so no other field is parsed.
			if (drDados["Operacao"].ToString() == "D")
			{
				if (!Excluir(Banco)){return false;}

				return true;
			}

			// Loads the stored row first so that the values parsed below overwrite it. A failed
			// lookup leaves messages, but Incluir clears them.
			if (Localizar(Banco)) {Existe = true;}

			// Layout (zero-based start, length): CodEstabel 9,3; ItCodigo 12,16; DtTrans 28,10;
			// EspDocto 38,9; ScCodigo 47,8; CtCodigo 55,8; NroDocto 63,16; CodEmitente 79,9;
			// ValorNota 88,13; TipoTrans 101,9; Quantidade 110,13; ValorMatM 123,13; ValorMobM
			// 136,13; ValorGgfM 149,13; NrOrdProdu 162,9; CodDepos 171,3; CodLocaliz 174,10;
			// CodEspec 184,3; NatOperacao 187,6. The record must hold at least 193 characters.
			try
			{
				CodEstabel		= Funcoes.getStringArquivo(drDados["Dados"].ToString().Substring(9,3));
				ItCodigo		= Funcoes.getStringArquivo(drDados["Dados"].ToString().Substring(12,16));
				// Here convData receives the ten characters starting at 28 as a string, whereas
				// CarregaAtributos passes it the raw column value.
				DtTrans			= Funcoes.convData	(drDados["Dados"].ToString().Substring(28,10));
				EspDocto		= Funcoes.getInt	(drDados["Dados"].ToString().Substring(38,9));
				ScCodigo		= Funcoes.getStringArquivo(drDados["Dados"].ToString().Substring(47,8));
				CtCodigo		= Funcoes.getStringArquivo(drDados["Dados"].ToString().Substring(55,8));
				NroDocto		= Funcoes.getStringArquivo(drDados["Dados"].ToString().Substring(63,16));
				CodEmitente		= Funcoes.getInt	(drDados["Dados"].ToString().Substring(79,9));
				ValorNota		= Funcoes.getDec	(drDados["Dados"].ToString().Substring(88,13));
				TipoTrans		= Funcoes.getInt	(drDados["Dados"].ToString().Substring(101,9));
				Quantidade		= Funcoes.getDec	(drDados["Dados"].ToString().Substring(110,13));
				ValorMatM		= Funcoes.getDec	(drDados["Dados"].ToString().Substring(123,13));
				ValorMobM		= Funcoes.getDec	(drDados["Dados"].ToString().Substring(136,13));
				ValorGgfM		= Funcoes.getDec	(drDados["Dados"].ToString().Substring(149,13));
				NrOrdProdu		= Funcoes.getInt	(drDados["Dados"].ToString().Substring(162,9));
				CodDepos		= Funcoes.getStringArquivo(drDados["Dados"].ToString().Substring(171,3));
				CodLocaliz		= Funcoes.getStringArquivo(drDados["Dados"].ToString().Substring(174,10));
				CodEspec		= Funcoes.getStringArquivo(drDados["Dados"].ToString().Substring(184,3));
				NatOperacao		= Funcoes.getStringArquivo(drDados["Dados"].ToString().Substring(187,6));
			}
			catch(Exception Ex)
			{
				Erro.Add("Ext-MovtoEstoq.IncluiDados: " + Ex.Message.ToString());
				return false;
			}

			// Existe picks the statement: Incluir when Localizar found nothing, otherwise
			// Modificar. Modificar then passes its check because DsMovtoEstoq holds the row.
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

		public string NatOperacao
		{
			get {return _NatOperacao;}
			set {_NatOperacao = value;}
		}

		public string CodEspec
		{
			get {return _CodEspec;}
			set {_CodEspec = value;}
		}

		public string CodEstabel
		{
			get {return _CodEstabel;}
			set {_CodEstabel = value;}
		}

		public string ItCodigo
		{
			get {return _ItCodigo;}
			set {_ItCodigo = value;}
		}

		public string ScCodigo
		{
			get {return _ScCodigo;}
			set {_ScCodigo = value;}
		}

		public string CtCodigo
		{
			get {return _CtCodigo;}
			set {_CtCodigo = value;}
		}

		public string NroDocto
		{
			get {return _NroDocto;}
			set {_NroDocto = value;}
		}

		public string CodDepos
		{
			get {return _CodDepos;}
			set {_CodDepos = value;}
		}

		public string CodLocaliz
		{
			get {return _CodLocaliz;}
			set {_CodLocaliz = value;}
		}

		public DateTime DtTrans
		{
			get {return _DtTrans;}
			set {_DtTrans = value;}
		}

		public int EspDocto
		{
			get {return _EspDocto;}
			set {_EspDocto = value;}
		}

		public int CodEmitente
		{
			get {return _CodEmitente;}
			set {_CodEmitente = value;}
		}

		public int TipoTrans
		{
			get {return _TipoTrans;}
			set {_TipoTrans = value;}
		}

		/// <summary>
		/// Sole key of the row: Localizar, Modificar, Excluir and Validar all match on it.
		/// </summary>
		public int NrTrans
		{
			get {return _NrTrans;}
			set {_NrTrans = value;}
		}

		public int NrOrdProdu
		{
			get {return _NrOrdProdu;}
			set {_NrOrdProdu = value;}
		}

		public decimal ValorNota
		{
			get {return _ValorNota;}
			set {_ValorNota = value;}
		}

		public decimal Quantidade
		{
			get {return _Quantidade;}
			set {_Quantidade = value;}
		}

		public decimal ValorMatM
		{
			get {return _ValorMatM;}
			set {_ValorMatM = value;}
		}

		public decimal ValorMobM
		{
			get {return _ValorMobM;}
			set {_ValorMobM = value;}
		}

		public decimal ValorGgfM
		{
			get {return _ValorGgfM;}
			set {_ValorGgfM = value;}
		}

		/// <summary>
		/// Returns the live list, which the next operation clears. Assigning a new list redirects
		/// all later messages to it.
		/// </summary>
		public ArrayList Erro
		{
			get {return Erros;}
			set {Erros = value;}
		}

		/// <summary>
		/// Copies the first returned row into the properties.
		/// </summary>
		private bool CarregaAtributos()
		{
			// Gives the same message whether execSql returned no table or an empty one.
			if (DsMovtoEstoq.Tables.Count == 0)
			{
				Erros.Add("MovtoEstoq.CarregaAtributos: Nenhum registro foi encontrado");
				return false;
			}
			if (DsMovtoEstoq.Tables[0].Rows.Count == 0)
			{
				Erros.Add("MovtoEstoq.CarregaAtributos: Nenhum registro foi encontrado");
				return false;
			}

			// A missing column or a failed conversion is caught. Properties assigned before it
			// keep their new values.
			try
			{
				CodEstabel                   = Funcoes.getString   (DsMovtoEstoq.Tables[0].Rows[0]["CodEstabel"]);
				ItCodigo                     = Funcoes.getString   (DsMovtoEstoq.Tables[0].Rows[0]["ItCodigo"]);
				ScCodigo                     = Funcoes.getString   (DsMovtoEstoq.Tables[0].Rows[0]["ScCodigo"]);
				CtCodigo                     = Funcoes.getString   (DsMovtoEstoq.Tables[0].Rows[0]["CtCodigo"]);
				NroDocto                     = Funcoes.getString   (DsMovtoEstoq.Tables[0].Rows[0]["NroDocto"]);
				CodDepos                     = Funcoes.getString   (DsMovtoEstoq.Tables[0].Rows[0]["CodDepos"]);
				CodLocaliz                   = Funcoes.getString   (DsMovtoEstoq.Tables[0].Rows[0]["CodLocaliz"]);
				EspDocto                     = Funcoes.getInt      (DsMovtoEstoq.Tables[0].Rows[0]["EspDocto"]);
				CodEmitente                  = Funcoes.getInt      (DsMovtoEstoq.Tables[0].Rows[0]["CodEmitente"]);
				TipoTrans                    = Funcoes.getInt      (DsMovtoEstoq.Tables[0].Rows[0]["TipoTrans"]);
				NrOrdProdu                   = Funcoes.getInt      (DsMovtoEstoq.Tables[0].Rows[0]["NrOrdProdu"]);
				DtTrans                      = Funcoes.convData    (DsMovtoEstoq.Tables[0].Rows[0]["DtTrans"]);
				ValorNota                    = Funcoes.getDec      (DsMovtoEstoq.Tables[0].Rows[0]["ValorNota"]);
				Quantidade                   = Funcoes.getDec      (DsMovtoEstoq.Tables[0].Rows[0]["Quantidade"]);
				ValorMatM                    = Funcoes.getDec      (DsMovtoEstoq.Tables[0].Rows[0]["ValorMatM"]);
				ValorMobM                    = Funcoes.getDec      (DsMovtoEstoq.Tables[0].Rows[0]["ValorMobM"]);
				ValorGgfM                    = Funcoes.getDec      (DsMovtoEstoq.Tables[0].Rows[0]["ValorGgfM"]);
				CodEspec                     = Funcoes.getString   (DsMovtoEstoq.Tables[0].Rows[0]["CodEspec"]);
				NatOperacao                  = Funcoes.getString   (DsMovtoEstoq.Tables[0].Rows[0]["NatOperacao"]);
			}
			catch(Exception Ex)
			{
				Erros.Add("MovtoEstoq.CarregaAtributos: " + Ex.Message);
				return false;
			}
			return true;
		}
	}
}
