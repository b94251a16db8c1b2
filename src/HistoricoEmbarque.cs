/*
 * Stores one row of ldp_historico_embarque in properties and writes it with parameterized SQL
 * through a DbAcesso instance. The row is keyed by establishment, embarq, sequence and itinerary.
 * Localizar or Pesquisa fills DsHistoricoEmbarque, and Modificar fails unless one of them has
 * loaded a row there. IncluiDados drives the flow from a fixed width text record: it parses the
 * key, deletes on operation D, and otherwise looks the key up to choose between insert and update.
 * Failures come back as false or null, with a message in Erros prefixed by the class and method
 * name.
 */
using System;
using System.Data;
using System.Collections;
using dba;
using Util;

namespace Tabelas
{
	public class HistoricoEmbarque
	{
		/// <summary>
		/// Validar("add") first runs a SELECT on the four key columns and refuses the insert when a
		/// row already exists. Only the first database error is copied into Erros.
		/// </summary>
		public bool Incluir(string Banco)
		{
			Erros.Clear();	
			if (!Validar("add", Banco))
			return false;		
			Sql = 
			"INSERT INTO ldp_historico_embarque (codEstabel,embarque,sequencia,codItiner,dtUltPrevisao,CodPtoContr,DtEfetiva) " +
			"     VALUES              (@codEstabel,@embarque,@sequencia,@codItiner,@dtUltPrevisao,@codPtoContr,@dtEfetiva) " ; 
			dbAcess.addParam("@codEstabel", CodEstabel);
			dbAcess.addParam("@embarque", Embarq);
			dbAcess.addParam("@sequencia", Sequencia);
			dbAcess.addParam("@codItiner", CodItiner);
			dbAcess.addParam("@dtUltPrevisao", DtUltPrevisao);
			dbAcess.addParam("@codPtoContr", CodPtoContr);
			dbAcess.addParam("@dtEfetiva", DtEfetiva);
			dbAcess.execQueryUpdate(Sql, Banco);
			if (dbAcess.Erros.Count > 0)
			{
				Erros.Add("HistoricoEmbarque.Incluir: " + dbAcess.Erros[0].ToString());
				return false;
			}
			return true;
		}
		/// <summary>
		/// Only the three non-key columns are updated. The four key properties pick the row in the
		/// WHERE clause, so changing a key property targets a different row.
		/// </summary>
		public bool Modificar(string Banco)
		{
			Erros.Clear();
			if (!Validar("mod", Banco))
				return false;			
			Sql = 
				"UPDATE ldp_historico_embarque SET dtUltPrevisao=@dtUltPrevisao, codPtoContr=@codPtoContr, dtEfetiva=@dtEfetiva " +  
				" WHERE codEstabel=@codEstabel AND embarque=@embarque AND sequencia=@sequencia AND codItiner=@codItiner " ;
			dbAcess.addParam("@codEstabel", CodEstabel);
			dbAcess.addParam("@embarque", Embarq);
			dbAcess.addParam("@sequencia", Sequencia);
			dbAcess.addParam("@codItiner", CodItiner);
			dbAcess.addParam("@dtUltPrevisao", DtUltPrevisao);
			dbAcess.addParam("@codPtoContr", CodPtoContr);
			dbAcess.addParam("@dtEfetiva", DtEfetiva);
			dbAcess.execQueryUpdate(Sql, Banco);
			
			if (dbAcess.Erros.Count > 0)
			{
				Erros.Add("HistoricoEmbarque.Modificar: " + dbAcess.Erros[0].ToString());
				return false;
			}
			return true;
		}
		/// <summary>
		/// Validar("del") performs no check, so the DELETE runs straight away on the four key
		/// properties.
		/// </summary>
		public bool Excluir(string Banco)
		{			
			Erros.Clear();
			if (!Validar("del", Banco))
				return false;			
			
			Sql = 
				" DELETE FROM ldp_historico_embarque WHERE codEstabel=@codEstabel AND embarque=@embarque" +  
				" AND sequencia=@sequencia AND codItiner=@codItiner " ;
			dbAcess.addParam("@codEstabel", CodEstabel);
			dbAcess.addParam("@embarque", Embarq);
			dbAcess.addParam("@sequencia", Sequencia);
			dbAcess.addParam("@codItiner", CodItiner);
			dbAcess.execQueryUpdate(Sql, Banco);
			
			if (dbAcess.Erros.Count > 0)
			{
				Erros.Add("HistoricoEmbarque.Excluir: " + dbAcess.Erros[0].ToString());
				return false;
			}
			return true;
		}
		/// <summary>
		/// Status "mod" requires a DataSet with at least one row, which only Localizar or Pesquisa
		/// assigns. Status "add" queries the key and fails on a match. Any other status, such as
		/// "del", passes.
		/// </summary>
		private bool Validar(string Status, string Banco)
		{
			Erros.Clear();
			if (Status == "mod")
			{
				if (DsHistoricoEmbarque.Tables.Count == 0)
				{
					Erros.Add("HistoricoEmbarque.Validar: O Metodo Localizar deve ser executado antes do Modificar");
					return false;
				}
				if (DsHistoricoEmbarque.Tables[0].Rows.Count == 0)
				{
					Erros.Add("HistoricoEmbarque.Validar: HistoricoEmbarque nao encontrado");
					return false;
				}
			}
			if (Status == "add")
			{
				DataSet DsProcura = new DataSet();
				// Text keys go through SqlTexto so embedded quotes stay inside the literals, while
				// the int keys are concatenated as digits, for example sequencia=3 AND
				// codItiner=120.
				Sql = "SELECT embarque FROM ldp_historico_embarque " +
					  " WHERE codEstabel = '" + SqlTexto(CodEstabel) + "' AND embarque = '"+SqlTexto(Embarq)+"' AND sequencia="+ Sequencia +" AND codItiner="+CodItiner;
				DsProcura = dbAcess.execSql(Sql, Banco);
				if (dbAcess.Erros.Count > 0)
				{
					Erros.AddRange(dbAcess.Erros);
					return false;
				}
				if (DsProcura.Tables[0].Rows.Count > 0)
				{
					Erros.Add("HistoricoEmbarque.Validar: Ordem para o item ja cadastrado");
					return false;
				}
			}
			return true;
		}
		/// <summary>
		/// Filters on its arguments, not on the properties, and leaves the properties untouched.
		/// The result is also kept in DsHistoricoEmbarque, so a later Modificar passes Validar.
		/// Returns null on a database error.
		/// </summary>
		public DataSet Pesquisa(string CodEstabel, string Embarq, int Sequencia, int CodItiner, string Banco)
		{
			Erros.Clear();
			Sql = "SELECT * FROM ldp_historico_embarque " +
			      " WHERE codEstabel = '" + SqlTexto(CodEstabel)+ "' AND embarque = '"+SqlTexto(Embarq)+"' AND sequencia="+Sequencia+" AND codItiner="+CodItiner;
			
			DsHistoricoEmbarque = dbAcess.execSql(Sql, Banco);
			if (dbAcess.Erros.Count > 0)
			{
				Erros.Add("HistoricoEmbarque.Pesquisar: " + dbAcess.Erros[0].ToString());
				return null;
			}
			return DsHistoricoEmbarque;
		}
		/// <summary>
		/// On success CarregaAtributos overwrites every property, including the non-key ones, from
		/// the found row. A false result means either a database error or no matching row.
		/// </summary>
		public bool Localizar(string Banco)
		{
			DsHistoricoEmbarque = new DataSet();
			Erros.Clear();
			
			Sql = "SELECT * FROM ldp_historico_embarque" +
				  " WHERE codEstabel = '" + SqlTexto(CodEstabel)+ "' AND embarque = '"+SqlTexto(Embarq)+"' AND sequencia="+Sequencia+" AND codItiner="+CodItiner;	
			DsHistoricoEmbarque = dbAcess.execSql(Sql, Banco);
			
			if (dbAcess.Erros.Count > 0)
			{
				Erros.Add("HistoricoEmbarque.Localizar: " + dbAcess.Erros[0].ToString());
				return false;
			}
			if (!CarregaAtributos())
			{
				return false;
			}
			return true;
			
		}
		/// <summary>
		/// Dados layout: 0-1 establishment, 2-13 embarq, 14-19 itinerary, 20-22 sequence, 23-32
		/// last forecast date, 33-42 control point, 43-52 effective date, so a full record has 53
		/// characters.
		/// </summary>
		public bool IncluiDados( DataRow drDados, String Banco)
		{
			
			bool Existe = false;	
			try{
				CodEstabel = Funcoes.getStringArquivo(drDados["Dados"].ToString().Substring(0,2));
				Embarq = Funcoes.getStringArquivo(drDados["Dados"].ToString().Substring(2,12));
				CodItiner = Funcoes.getInt(drDados["Dados"].ToString().Substring(14,6));
				Sequencia = Funcoes.getInt(drDados["Dados"].ToString().Substring(20,3));
			}
			catch (System.ArgumentOutOfRangeException){
				return true;
			}
		
			// Operation D deletes by the four key fields alone. The comparison is exact, so any
			// other value, such as "I" or a lowercase "d", goes to the insert-or-update path.
			if(drDados["Operacao"].ToString() == "D" )
			{
				if(!Excluir(Banco))
				{
					return false;
				}
				return true;
			}
			
			// A found row selects Modificar, and Localizar has just overwritten the properties
			// with the stored values. A missing row or a failed lookup selects Incluir.
			if(Localizar(Banco))
			{
				Existe = true;
			}
			
			
			// The non-key fields are parsed after Localizar so the record's values replace the
			// stored ones loaded by CarregaAtributos. Parsed earlier, they would be overwritten
			// and the update would write the database values back. Example: a 40 character record
			// keeps its key, but Substring(33,10) throws and the message goes to Erro.
			try
			{
				DtUltPrevisao = Funcoes.convData(drDados["Dados"].ToString().Substring(23,10));
				CodPtoContr = Funcoes.getInt(drDados["Dados"].ToString().Substring(33,10));
				DtEfetiva = Funcoes.convData(drDados["Dados"].ToString().Substring(43,10));
		
			}
			catch (System.Exception erro)
			{
				Erro.Add("HistoricoEmbarque.IncluiDados: " + erro.Message.ToString());
				return false;
			}
					
			if (!Existe)
			{
				if(!Incluir(Banco))
				{
					return false;
				}
			}
			else
			{
				if(!Modificar(Banco))
				{
					return false;
				}
			}
		
			
			return true;
					
		}		
		public int CodPtoContr{ 
			set{ 
				_CodPtoContr = value;
				}
			get{ return _CodPtoContr;}
			}					
		public DateTime DtEfetiva{ 
			set{ 
				_DtEfetiva = value;
				}
			get{ return _DtEfetiva;}
			}					
		public int CodItiner{ 
			set{ 
				_CodItiner = value;
				}
			get{ return _CodItiner;}
			}					
		public int Sequencia{ 
			set{ 
				_Sequencia = value;
				}
			get{ return _Sequencia;}
			}					
		public string Embarq{ 
			set{ 
				_Embarq = value;
				}
			get{ return _Embarq;}
			}					
		public string CodEstabel{ 
			set{ 
				_CodEstabel = value;
				}
			get{ return _CodEstabel;}
			}					
		public DateTime DtUltPrevisao{ 
			set{ 
				_DtUltPrevisao = value;
				}
			get{ return _DtUltPrevisao;}
			}					
		
		/// <summary>
		/// Exposes the same ArrayList as Erros. Assigning it replaces the list that the other
		/// methods clear and fill.
		/// </summary>
		public ArrayList Erro
		{
			get{
				return Erros;
				}
			set{
				Erros =value;}
		}
		
		/// <summary>
		/// Reads only the first row of the first table. DataRow lookup by name falls back to a
		/// case-insensitive match, so "Embarque" finds the embarque column. Any exception from a
		/// missing column or a conversion is caught and reported as false.
		/// </summary>
		private bool CarregaAtributos()
		{
			if (DsHistoricoEmbarque.Tables.Count == 0)
			{
				Erros.Add("HistoricoEmbarque.CarregaAtributos: Nenhum registro foi encontrado");
				return false;
			}

			if (DsHistoricoEmbarque.Tables[0].Rows.Count == 0)
			{
				Erros.Add("HistoricoEmbarque.CarregaAtributos: Nenhum registro foi encontrado");
				return false;
			}
					
			try{
			   CodEstabel = Funcoes.getString(DsHistoricoEmbarque.Tables[0].Rows[0]["codEstabel"]);
			   Embarq = Funcoes.getString(DsHistoricoEmbarque.Tables[0].Rows[0]["Embarque"]);
			   Sequencia = Funcoes.getInt(DsHistoricoEmbarque.Tables[0].Rows[0]["Sequencia"]);
			   CodItiner = Funcoes.getInt(DsHistoricoEmbarque.Tables[0].Rows[0]["CodItiner"]);
			   DtUltPrevisao = Funcoes.convData(DsHistoricoEmbarque.Tables[0].Rows[0]["dtUltPrevisao"]);
			   CodPtoContr = Funcoes.getInt(DsHistoricoEmbarque.Tables[0].Rows[0]["codPtoContr"]);
			   DtEfetiva = Funcoes.convData(DsHistoricoEmbarque.Tables[0].Rows[0]["dtEfetiva"]);
			}
			catch (System.Exception erro){
				Erros.Add("HistoricoEmbarque.CarregaAtributos: " + erro.Message);
				return false;
			}
			return true;
		}
		
		/// <summary>
		/// Doubles each single quote so the value stays one SQL string literal, for example D'AGUA
		/// becomes D''AGUA. A null value becomes an empty string.
		/// </summary>
		private string SqlTexto(string valor)
		{
			return valor == null ? "" : valor.Replace("'", "''");
		}
		
		private string Sql = "";
		DbAcesso dbAcess = new DbAcesso();		
		private DataSet DsHistoricoEmbarque = new DataSet();		
		ArrayList Erros = new ArrayList();
		Funcoes Funcoes = new Funcoes();
		private string _CodEstabel = "";
		private string _Embarq = "";
		private DateTime _DtUltPrevisao = DateTime.MinValue;
		private DateTime _DtEfetiva = DateTime.MinValue;
		private int _Sequencia = 0;
		private int _CodItiner = 0;
		private int _CodPtoContr = 0;
		
	}
}
