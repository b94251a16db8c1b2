/*
 * Maps one row of ldp_ld_veiculo (a plate with a vehicle profile code and a carrier code) to
 * properties and writes it through parameterized SQL. Localizar finds the row by plate and reloads
 * the properties from it, which Modificar requires. Pesquisa and the insert check match all three
 * columns. IncluiDados reads a fixed width record and either deletes by plate or looks the plate
 * up to choose between insert and update.
 */
using System;
using System.Data;
using System.Collections;
using dba;
using Util;

namespace Tabelas
{
	public class LdVeiculo
	{
		/// <summary>
		/// Validar refuses the insert when a row with the same plate, profile and carrier exists.
		/// Only the first database error is kept in Erros.
		/// </summary>
		public bool Incluir(string Banco)
		{
			Erros.Clear();	
			if (!Validar("add", Banco))
			return false;		
			Sql = 
			"INSERT INTO ldp_ld_veiculo (placa, codPerfilVeiculo, codTransp) " +
			"     VALUES              (@placa,@codPerfilVeiculo,@codTransp) " ; 
			dbAcess.addParam("@placa", Placa);
			dbAcess.addParam("@codPerfilVeiculo", CodPerfilVeiculo);
			dbAcess.addParam("@codTransp", CodTransp);
			dbAcess.execQueryUpdate(Sql, Banco);
			if (dbAcess.Erros.Count > 0)
			{
				Erros.Add("LdVeiculo.Incluir: " + dbAcess.Erros[0].ToString());
				return false;
			}
			return true;
		}
		/// <summary>
		/// Plate is the key, so profile and carrier are rewritten for that plate.
		/// </summary>
		public bool Modificar(string Banco)
		{
			Erros.Clear();
			if (!Validar("mod", Banco))
				return false;			
			Sql = 
				"UPDATE ldp_ld_veiculo SET codPerfilVeiculo=@codPerfilVeiculo, codTransp=@codTransp WHERE placa=@placa " ;
			dbAcess.addParam("@placa", Placa);
			dbAcess.addParam("@codPerfilVeiculo", CodPerfilVeiculo);
			dbAcess.addParam("@codTransp", CodTransp);
			dbAcess.execQueryUpdate(Sql, Banco);
			
			if (dbAcess.Erros.Count > 0)
			{
				Erros.Add("LdVeiculo.Modificar: " + dbAcess.Erros[0].ToString());
				return false;
			}
			return true;
		}
		public bool Excluir(string Banco)
		{			
			Erros.Clear();
			if (!Validar("del", Banco))
				return false;			
			
			Sql = 
				" DELETE FROM ldp_ld_veiculo WHERE placa=@placa " ;
			dbAcess.addParam("@placa", Placa);
			dbAcess.execQueryUpdate(Sql, Banco);
			
			if (dbAcess.Erros.Count > 0)
			{
				Erros.Add("LdVeiculo.Excluir: " + dbAcess.Erros[0].ToString());
				return false;
			}
			return true;
		}
		/// <summary>
		/// Status "mod" needs a loaded row, and "add" queries for an identical row. Any other
		/// status passes without a query.
		/// </summary>
		private bool Validar(string Status, string Banco)
		{
			Erros.Clear();
			if (Status == "mod")
			{
				if (DsVeiculo.Tables.Count == 0)
				{
					Erros.Add("LdVeiculo.Validar: O Metodo Localizar deve ser executado antes do Modificar");
					return false;
				}
				if (DsVeiculo.Tables[0].Rows.Count == 0)
				{
					Erros.Add("LdVeiculo.Validar: Veiculo nao encontrado");
					return false;
				}
			}
			if (Status == "add")
			{
				DataSet DsProcura = new DataSet();
				Sql = "SELECT placa FROM ldp_ld_veiculo " +
					  " WHERE placa = '" + SqlTexto(Placa) + "' AND codPerfilVeiculo = '"+CodPerfilVeiculo+"' AND codTransp="+CodTransp;
				DsProcura = dbAcess.execSql(Sql, Banco);
				if (dbAcess.Erros.Count > 0)
				{
					Erros.AddRange(dbAcess.Erros);
					return false;
				}
				if (DsProcura.Tables[0].Rows.Count > 0)
				{
					Erros.Add("LdVeiculo.Validar: Veiculo ja cadastrado");
					return false;
				}
			}
			return true;
		}
		/// <summary>
		/// The arguments shadow the properties. The plate is escaped through SqlTexto, and the two
		/// ints are concatenated as digits. The result is kept in DsVeiculo so Modificar can pass
		/// Validar. Returns null on a database error.
		/// </summary>
		public DataSet Pesquisa(string Placa, int CodPerfilVeiculo, int CodTransp, string Banco)
		{
			Erros.Clear();
			Sql = "SELECT * FROM ldp_ld_veiculo " +
			      " WHERE placa = '" + SqlTexto(Placa)+ "' AND codPerfilVeiculo = "+CodPerfilVeiculo.ToString()+" AND codTransp="+CodTransp;
			
			DsVeiculo = dbAcess.execSql(Sql, Banco);
			if (dbAcess.Erros.Count > 0)
			{
				Erros.Add("LdVeiculo.Pesquisar: " + dbAcess.Erros[0].ToString());
				return null;
			}
			return DsVeiculo;
		}
		/// <summary>
		/// Only the plate selects the row, for example placa = 'ABC1234'. On success
		/// CarregaAtributos overwrites profile and carrier with the stored values.
		/// </summary>
		public bool Localizar(string Banco)
		{
			DsVeiculo = new DataSet();
			Erros.Clear();
			
			Sql = "SELECT * FROM ldp_ld_veiculo" +
				  " WHERE placa = '" + SqlTexto(Placa)+"'";	
			DsVeiculo = dbAcess.execSql(Sql, Banco);
			
			if (dbAcess.Erros.Count > 0)
			{
				Erros.Add("LdVeiculo.Localizar: " + dbAcess.Erros[0].ToString());
				return false;
			}
			if (!CarregaAtributos())
			{
				return false;
			}
			return true;
			
		}
		public bool IncluiDados( DataRow drDados, String Banco)
		{
			
			bool Existe = false;	
			// Fixed width record: plate at 0-6, profile code at 7-21, carrier code at 22-36. The
			// record needs at least 37 characters, otherwise the error is reported in Erro.
			try
			{
				Placa = Funcoes.getStringArquivo(drDados["Dados"].ToString().Substring(0,7));
				CodPerfilVeiculo = Funcoes.getInt(drDados["Dados"].ToString().Substring(7,15));
				CodTransp = Funcoes.getInt(drDados["Dados"].ToString().Substring(22,15));
			}
			catch (System.Exception erro)
			{
				Erro.Clear();
				Erro.Add("LdVeiculo.IncluiDados: " + erro.Message.ToString());
				return false;
			}
		
			// The comparison is exact: only "D" deletes, and it deletes by plate alone. Anything
			// else continues to the lookup.
			if(drDados["Operacao"].ToString() == "D" )
			{
				if(!Excluir(Banco))
				{
					return false;
				}
				return true;
			}
			
			// A found plate selects Modificar. A missing plate or a failed lookup selects Incluir.
			if(Localizar(Banco))
			{
				Existe = true;
			}
			
			
			// The fields are parsed again because a successful Localizar replaced them with the
			// stored row. Without this step, the update would write the old profile and carrier
			// back.
			try
			{
				Placa = Funcoes.getStringArquivo(drDados["Dados"].ToString().Substring(0,7));
				CodPerfilVeiculo = Funcoes.getInt(drDados["Dados"].ToString().Substring(7,15));
				CodTransp = Funcoes.getInt(drDados["Dados"].ToString().Substring(22,15));
		
			}
			catch (System.Exception erro)
			{
				Erro.Add("LdVeiculo.IncluiDados: " + erro.Message.ToString());
				return false;
			}
					
			// Example: if a plate stored with profile 3 arrives in a record carrying profile 5,
			// the row is updated to 5. An unknown plate is inserted.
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
		public int CodPerfilVeiculo{ 
			set{ 
				_CodPerfilVeiculo = value;
				}
			get{ return _CodPerfilVeiculo;}
			}					
		public int CodTransp{ 
			set{ 
				_CodTransp = value;
				}
			get{ return _CodTransp;}
			}					
		public string Placa{ 
			set{ 
				_Placa = value;
				}
			get{ return _Placa;}
			}					
		
		public ArrayList Erro
		{
			get{
				return Erros;
				}
			set{
				Erros =value;}
		}
		
		/// <summary>
		/// Reads only the first row. Any exception from a missing column or a conversion is
		/// reported in Erros and returns false.
		/// </summary>
		private bool CarregaAtributos()
		{
			if (DsVeiculo.Tables.Count == 0)
			{
				Erros.Add("LdVeiculo.CarregaAtributos: Nenhum registro foi encontrado");
				return false;
			}

			if (DsVeiculo.Tables[0].Rows.Count == 0)
			{
				Erros.Add("LdVeiculo.CarregaAtributos: Nenhum registro foi encontrado");
				return false;
			}
					
			try{
			   Placa = Funcoes.getString(DsVeiculo.Tables[0].Rows[0]["Placa"]);
			   CodPerfilVeiculo = Funcoes.getInt(DsVeiculo.Tables[0].Rows[0]["CodPerfilVeiculo"]);
			   CodTransp = Funcoes.getInt(DsVeiculo.Tables[0].Rows[0]["CodTransp"]);
			}
			catch (System.Exception erro){
				Erros.Add("LdVeiculo.CarregaAtributos: " + erro.Message);
				return false;
			}
			return true;
		}
		
		/// <summary>
		/// Doubles single quotes so the plate stays one SQL literal. A null value becomes an empty
		/// string.
		/// </summary>
		private string SqlTexto(string valor)
		{
			return valor == null ? "" : valor.Replace("'", "''");
		}
		
		private string Sql = "";
		DbAcesso dbAcess = new DbAcesso();		
		private DataSet DsVeiculo = new DataSet();		
		ArrayList Erros = new ArrayList();
		Funcoes Funcoes = new Funcoes();
		private string _Placa = "";
		private int _CodPerfilVeiculo = 0;
		private int _CodTransp = 0;
		
	}
}
