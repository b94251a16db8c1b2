/*
 * Maps one row of ldp_ld_perfil_veiculo (a profile code with capacity, cube and description) to
 * properties and writes it through parameterized SQL. Localizar finds the row by code alone and
 * reloads every property from it. Pesquisa and the duplicate check in Validar instead match all
 * four columns and format decimals with the invariant culture. IncluiDados turns a fixed width
 * record into a delete or an insert-or-update. Modificar needs a prior Localizar or Pesquisa that
 * found a row.
 */
using System;
using System.Data;
using System.Collections;
using System.Globalization;
using dba;
using Util;

namespace Tabelas
{
	public class LdPerfilVeiculo
	{
		/// <summary>
		/// The insert is refused when Validar finds a row equal in all four columns. Only the first
		/// database error is kept in Erros.
		/// </summary>
		public bool Incluir(string Banco)
		{
			Erros.Clear();	
			if (!Validar("add", Banco))
			return false;		
			Sql = 
			"INSERT INTO ldp_ld_perfil_veiculo (codPerfilVeiculo, capacidade, cubagem, descricao) " +
			"     VALUES              (@codPerfilVeiculo,@capacidade,@cubagem,@descricao) " ; 
			dbAcess.addParam("@codPerfilVeiculo", CodPerfilVeiculo);
			dbAcess.addParam("@capacidade", Capacidade);
			dbAcess.addParam("@cubagem", Cubagem);
			dbAcess.addParam("@descricao", Descricao);
			dbAcess.execQueryUpdate(Sql, Banco);
			if (dbAcess.Erros.Count > 0)
			{
				Erros.Add("LdPerfilVeiculo.Incluir: " + dbAcess.Erros[0].ToString());
				return false;
			}
			return true;
		}
		/// <summary>
		/// The profile code is the only key, so capacity, cube and description are all rewritten
		/// for that code.
		/// </summary>
		public bool Modificar(string Banco)
		{
			Erros.Clear();
			if (!Validar("mod", Banco))
				return false;			
			Sql = 
				"UPDATE ldp_ld_perfil_veiculo SET capacidade=@capacidade, cubagem=@cubagem, descricao=@descricao WHERE codPerfilVeiculo=@codPerfilVeiculo " ;
			dbAcess.addParam("@codPerfilVeiculo", CodPerfilVeiculo);
			dbAcess.addParam("@capacidade", Capacidade);
			dbAcess.addParam("@cubagem", Cubagem);
			dbAcess.addParam("@descricao", Descricao);
			dbAcess.execQueryUpdate(Sql, Banco);
			
			if (dbAcess.Erros.Count > 0)
			{
				Erros.Add("LdPerfilVeiculo.Modificar: " + dbAcess.Erros[0].ToString());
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
				" DELETE FROM ldp_ld_perfil_veiculo WHERE codPerfilVeiculo=@codPerfilVeiculo " ;
			dbAcess.addParam("@codPerfilVeiculo", CodPerfilVeiculo);
			dbAcess.execQueryUpdate(Sql, Banco);
			
			if (dbAcess.Erros.Count > 0)
			{
				Erros.Add("LdPerfilVeiculo.Excluir: " + dbAcess.Erros[0].ToString());
				return false;
			}
			return true;
		}
		/// <summary>
		/// Status "mod" needs a loaded DataSet with a row, and "add" searches for an identical row.
		/// Other statuses, such as "del", pass without a query.
		/// </summary>
		private bool Validar(string Status, string Banco)
		{
			Erros.Clear();
			if (Status == "mod")
			{
				if (DsPerfilVeiculo.Tables.Count == 0)
				{
					Erros.Add("LdPerfilVeiculo.Validar: O Metodo Localizar deve ser executado antes do Modificar");
					return false;
				}
				if (DsPerfilVeiculo.Tables[0].Rows.Count == 0)
				{
					Erros.Add("LdPerfilVeiculo.Validar: Perfil de Veiculo nao encontrado");
					return false;
				}
			}
			if (Status == "add")
			{
				DataSet DsProcura = new DataSet();
				// Decimals use the invariant culture so the SQL always gets a dot separator: 12.5
				// is written as 12.5, not as 12,5 as a pt-BR culture would give. Because all four
				// columns are compared, a row with the same code but another description is not
				// found here.
				Sql = "SELECT codPerfilVeiculo FROM ldp_ld_perfil_veiculo " +
					  " WHERE codPerfilVeiculo = " + CodPerfilVeiculo + "  AND capacidade = "+Capacidade.ToString(CultureInfo.InvariantCulture)+" AND cubagem="+Cubagem.ToString(CultureInfo.InvariantCulture)+" AND descricao='"+SqlTexto(Descricao)+"'";
				DsProcura = dbAcess.execSql(Sql, Banco);
				if (dbAcess.Erros.Count > 0)
				{
					Erros.AddRange(dbAcess.Erros);
					return false;
				}
				if (DsProcura.Tables[0].Rows.Count > 0)
				{
					Erros.Add("LdPerfilVeiculo.Validar: Veiculo ja cadastrado");
					return false;
				}
			}
			return true;
		}
		/// <summary>
		/// The arguments shadow the properties, so the filter uses the values passed in and the
		/// properties stay unchanged. The result is kept in DsPerfilVeiculo, which lets a later
		/// Modificar pass Validar. Returns null on a database error.
		/// </summary>
		public DataSet Pesquisa(int CodPerfilVeiculo, decimal Capacidade, decimal Cubagem, string Descricao, string Banco)
		{
			Erros.Clear();
			Sql = "SELECT * FROM ldp_ld_perfil_veiculo " +
			      " WHERE codPerfilVeiculo = " + CodPerfilVeiculo+ " AND capacidade = "+Capacidade.ToString(CultureInfo.InvariantCulture)+" AND cubagem="+Cubagem.ToString(CultureInfo.InvariantCulture)+" AND descricao='"+SqlTexto(Descricao)+"'";
			
			DsPerfilVeiculo = dbAcess.execSql(Sql, Banco);
			if (dbAcess.Erros.Count > 0)
			{
				Erros.Add("LdPerfilVeiculo.Pesquisar: " + dbAcess.Erros[0].ToString());
				return null;
			}
			return DsPerfilVeiculo;
		}
		/// <summary>
		/// Only the code selects the row. On success CarregaAtributos replaces capacity, cube and
		/// description with the stored values.
		/// </summary>
		public bool Localizar(string Banco)
		{
			DsPerfilVeiculo = new DataSet();
			Erros.Clear();
			
			Sql = "SELECT * FROM ldp_ld_perfil_veiculo" +
				  " WHERE codPerfilVeiculo = " + CodPerfilVeiculo;	
			DsPerfilVeiculo = dbAcess.execSql(Sql, Banco);
			
			if (dbAcess.Erros.Count > 0)
			{
				Erros.Add("LdPerfilVeiculo.Localizar: " + dbAcess.Erros[0].ToString());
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
			// The record is fixed width: code at 0-14, description at 15-44, capacity at 45-59,
			// cube at 60-74. A record shorter than 75 characters is reported in Erro.
			try
			{
				CodPerfilVeiculo = Funcoes.getInt(drDados["Dados"].ToString().Substring(0,15));
				Descricao = Funcoes.getString(drDados["Dados"].ToString().Substring(15,30));
				Capacidade = Funcoes.getDec(drDados["Dados"].ToString().Substring(45,15));
				Cubagem = Funcoes.getDec(drDados["Dados"].ToString().Substring(60,15));
			}
			catch (System.Exception erro)
			{
				// Erro is cleared before the message so the caller sees only this parse failure.
				Erro.Clear();
				Erro.Add("LdPerfilVeiculo.IncluiDados: " + erro.Message.ToString());
				return false;
			}
		
			// The comparison is exact: only "D" deletes, and it deletes by code alone. Any other
			// operation value goes on to the lookup.
			if(drDados["Operacao"].ToString() == "D" )
			{
				if(!Excluir(Banco))
				{
					return false;
				}
				return true;
			}
			
			// A found code selects Modificar. A missing code or a failed lookup selects Incluir.
			if(Localizar(Banco))
			{
				Existe = true;
			}
			
			
			// All four fields are parsed again because a successful Localizar overwrote them with
			// the stored row. Without this step, Modificar would write the database values back
			// instead of the record's.
			try
			{
				CodPerfilVeiculo = Funcoes.getInt(drDados["Dados"].ToString().Substring(0,15));
				Descricao = Funcoes.getString(drDados["Dados"].ToString().Substring(15,30));
				Capacidade = Funcoes.getDec(drDados["Dados"].ToString().Substring(45,15));
				Cubagem = Funcoes.getDec(drDados["Dados"].ToString().Substring(60,15));
		
			}
			catch (System.Exception erro)
			{
				Erro.Add("LdPerfilVeiculo.IncluiDados: " + erro.Message.ToString());
				return false;
			}
					
			// Example: if code 7 is in the table, its capacity, cube and description are updated
			// from the record. If code 8 is not found, it goes to Incluir.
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
		public decimal Capacidade{ 
			set{ 
				_Capacidade = value;
				}
			get{ return _Capacidade;}
			}					
		public decimal Cubagem{ 
			set{ 
				_Cubagem = value;
				}
			get{ return _Cubagem;}
			}					
		public string Descricao{ 
			set{ 
				_Descricao = value;
				}
			get{ return _Descricao;}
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
		/// Reads the first row only. Any exception from a missing column or a conversion is
		/// reported in Erros and returns false.
		/// </summary>
		private bool CarregaAtributos()
		{
			if (DsPerfilVeiculo.Tables.Count == 0)
			{
				Erros.Add("LdPerfilVeiculo.CarregaAtributos: Nenhum registro foi encontrado");
				return false;
			}

			if (DsPerfilVeiculo.Tables[0].Rows.Count == 0)
			{
				Erros.Add("LdPerfilVeiculo.CarregaAtributos: Nenhum registro foi encontrado");
				return false;
			}
					
			try{
			   CodPerfilVeiculo = Funcoes.getInt(DsPerfilVeiculo.Tables[0].Rows[0]["CodPerfilVeiculo"]);
			   Capacidade = Funcoes.getDec(DsPerfilVeiculo.Tables[0].Rows[0]["Capacidade"]);
			   Cubagem = Funcoes.getDec(DsPerfilVeiculo.Tables[0].Rows[0]["Cubagem"]);
			   Descricao = Funcoes.getString(DsPerfilVeiculo.Tables[0].Rows[0]["Descricao"]);
			}
			catch (System.Exception erro){
				Erros.Add("LdPerfilVeiculo.CarregaAtributos: " + erro.Message);
				return false;
			}
			return true;
		}
		
		private string SqlTexto(string valor)
		{
			return valor == null ? "" : valor.Replace("'", "''");
		}
		
		private string Sql = "";
		DbAcesso dbAcess = new DbAcesso();		
		private DataSet DsPerfilVeiculo = new DataSet();		
		ArrayList Erros = new ArrayList();
		Funcoes Funcoes = new Funcoes();
		private string _Descricao = "";
		private int _CodPerfilVeiculo = 0;
		private decimal _Capacidade = 0;
		private decimal _Cubagem = 0;
		
	}
}
