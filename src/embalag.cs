/*
 * Keeps one packaging record of table ldp_embalag in memory, keyed by SiglaEmb, and moves it to
 * and from the database. Localizar loads the matching row into DsEmbalag and then into the
 * properties through CarregaAtributos. Modificar's validation requires DsEmbalag to hold a row, so
 * Localizar or Pesquisa must run first. Incluir first checks that the key is not already stored.
 * IncluiDados reads a fixed-width text row and deletes, inserts or updates depending on its
 * Operacao flag. Failures show up as a false or null result, with messages in the Erros list.
 */
using System;
using System.Collections;
using System.Data;
using dba;
using Util;

namespace Tabelas
{
	public class Embalag
	{
		
		public Embalag(){}

		/// <summary>
		/// Sigla da embalagem
		/// </summary>
		public string SiglaEmb
		{
			get { return _SiglaEmb; }
			set { _SiglaEmb = value; }
		}

		/// <summary>
		/// Nome da embalagem
		/// </summary>
		public string Descricao
		{
			get { return _Descricao; }
			set { _Descricao = value; }
		}

		
		/// <summary>
		/// Erros na aplicacao
		/// </summary>
		public ArrayList Erro
		{
			get { return Erros; }
			set { Erros = value; }
		}

		#region Funcoes para produtos
		/// <summary>
		/// Insere tabela nas ldp
		/// </summary>
		/// <returns>true=Executado com sucesso    false=Executado com erro</returns>
		public bool Incluir(String Banco)
		{
			Erros.Clear();

			// Validar("add") queries for the same SiglaEmb and fails if a row comes back. It also
			// clears Erros again.
			if(!Validar("add",Banco))
				return false;	
			
			Sql  = "INSERT INTO ldp_embalag (SiglaEmb,Descricao) ";
			Sql += "     VALUES              (@SiglaEmb,@Descricao) ";

			// The parameters go onto the shared dbAcess before execQueryUpdate runs the statement,
			// and their names must match the placeholders in Sql.
			dbAcess.addParam("@SiglaEmb",SiglaEmb);
			
			dbAcess.addParam("@Descricao",Descricao);

			dbAcess.execQueryUpdate(Sql,Banco);

			if(dbAcess.Erros.Count>0)
			{
				Erros.Add("Embalag.Incluir: " + dbAcess.Erros[0].ToString());
				return false;
			}
			return true;
		}

		/// <summary>
		/// Modifica todas os dados
		/// </summary>
		/// <returns>true=Executado com sucesso    false=Executado com erro</returns>
		public bool Modificar(String Banco)
		{
			Erros.Clear();
			if(!Validar("mod",Banco))
				return false;	
			
			Sql  = "UPDATE ldp_embalag SET ";
			Sql += "Descricao=@Descricao ";
			// The key appears only in the WHERE clause, so this method can change Descricao but
			// never SiglaEmb.
			Sql += " WHERE SiglaEmb=@SiglaEmb ";

			dbAcess.addParam("@Descricao",Descricao);

			dbAcess.addParam("@SiglaEmb",SiglaEmb);

			dbAcess.execQueryUpdate(Sql,Banco);

			if(dbAcess.Erros.Count>0)
			{
				Erros.Add("Embalag.Modificar: " + dbAcess.Erros[0].ToString());
				return false;
			}
			return true;
		}

		public bool Excluir(String Banco)
		{
			Erros.Clear();
			// "del" matches neither branch in Validar, so the delete runs without checking that
			// the row exists.
			if(!Validar("del",Banco))
				return false;	
			
			Sql = " DELETE FROM ldp_embalag ";
			Sql += " WHERE ";
			Sql += " SiglaEmb=@SiglaEmb";

			dbAcess.addParam("@SiglaEmb",SiglaEmb);

			dbAcess.execQueryUpdate(Sql,Banco);

			if(dbAcess.Erros.Count>0)
			{
				Erros.Add("Embalag.Excluir: " + dbAcess.Erros[0].ToString());
				return false;
			}
			return true;
		}
		#endregion

		#region Funcao Validar
		/// <summary>
		/// Faz as validacoes anteriores as manutencoes
		/// </summary>
		private bool Validar(String Status,String Banco)
		{
			Erros.Clear();
			
			if(Status=="mod")
			{
				if(DsEmbalag.Tables.Count==0)
				{
					Erros.Add("Embalag.Validar: O Metodo Localizar deve ser executado antes do Modificar");
					return false;
				}
				if(DsEmbalag.Tables[0].Rows.Count==0)
				{
					Erros.Add("Embalag.Validar: Embalag nao encontrado");
					return false;
				}
			}

			if(Status=="add")
			{
				DataSet DsTemp= new DataSet();

				Sql = "SELECT SiglaEmb FROM ldp_embalag ";
				// Single quotes are doubled so that a sigla like O'X stays inside the SQL literal.
				// A null SiglaEmb is searched as an empty string.
				Sql += " WHERE SiglaEmb='" + (SiglaEmb ?? "").Replace("'","''") + "' ";

				DsTemp = dbAcess.execSql(Sql,Banco);
				if(dbAcess.Erros.Count>0)
				{
					Erros.AddRange(dbAcess.Erros);
					return false;
				}
				if(DsTemp.Tables[0].Rows.Count>0)
				{
					Erros.Add("Embalag.Validar: Embalag ja cadastrado");
					return false;
				}
			}
			
			return true;
		}
		#endregion

		#region Funcao Pesquisa
		/// <summary>
		/// Faz a pesquisa das tabela nas ldp
		/// </summary>
		/// <param name="siglaEmb">Sigla da embalagem</param>
		/// <returns>DataSet com os dados ou null caso aconteca erro</returns>
		public DataSet Pesquisa(String siglaEmb,String Banco)
		{
			Erros.Clear();
			
			Sql = "SELECT * FROM ldp_embalag ";
			Sql += " WHERE SiglaEmb='" + (siglaEmb ?? "").Replace("'","''") + "' ";

			DsEmbalag = dbAcess.execSql(Sql,Banco);
			if(dbAcess.Erros.Count>0)
			{
				Erros.Add("Embalag.Pesquisar: " + dbAcess.Erros[0].ToString());
				return null;
			}
			return DsEmbalag;
		}
		#endregion

		#region Funcao Localizar
		/// <summary>
		/// Faz a pesquisa de uma embalagem pela PK
		/// </summary>
		/// <returns>True=OK, False=Erro</returns>
		public bool Localizar(String Banco)
		{
			// The DataSet is replaced before the query runs. If the query fails, no stale row
			// remains, and a later Modificar is refused by Validar.
			DsEmbalag = new DataSet();
			Erros.Clear();

			Sql =  "SELECT * FROM ldp_embalag ";
			Sql += " WHERE SiglaEmb='" + (SiglaEmb ?? "").Replace("'","''") + "' ";

			DsEmbalag = dbAcess.execSql(Sql,Banco);

			if(dbAcess.Erros.Count>0)
			{
				Erros.Add("Embalag.Localizar: " + dbAcess.Erros[0].ToString());
				return false;
			}

			// CarregaAtributos returns false when no row was found, and IncluiDados reads that
			// false as "record does not exist".
			if(!CarregaAtributos())
				return false;

			return true;
		}
		#endregion

		#region Funcao IncluiDados		
		/// <summary>
		/// Inclui as informacoes relativas aos arquivos (tabela)
		/// </summary>
		/// <param name="drDados">DataRow com as informacoes a serem incluidas</param>
		/// <returns>true=Processo realizado com sucesso   false=Erro na execucao</returns>
		public bool IncluiDados(DataRow drDados,String Banco)
		{
			bool Existe=false;
			
			try
			{
				// Dados is fixed-width, with the sigla in columns 0–1 and the description in
				// columns 2–31. A string shorter than the requested range makes Substring throw,
				// which is caught below. For example, "CX" followed by 30 characters gives
				// SiglaEmb from "CX" and Descricao from the next 30 characters.
				SiglaEmb = Funcoes.getStringArquivo(drDados["Dados"].ToString().Substring(0,2));
			}
			catch(Exception Erro)
			{
				this.Erro.Clear();
				this.Erro.Add("Embalag.IncluiDados: " + Erro.Message.ToString());
				return false;
			}

			// Operacao "D" deletes and returns without reading the description. Any other value
			// leads to an insert or an update.
			if(drDados["Operacao"].ToString()=="D")
			{
				if(!Excluir(Banco))
				{
					return false;
				}
				else
				{
					return true;
				}
			}

			if(Localizar(Banco))
			{	// Verifica se o registro existe
				Existe = true;
			}

			try
			{
				// Localizar has already copied the stored Descricao when the row exists. This line
				// overwrites it with the value from the file, which is what Modificar then saves.
				Descricao        = Funcoes.getString(drDados["Dados"].ToString().Substring(2,30));
			}
			catch(Exception Erro)
			{
				this.Erro.Add("Embalag.IncluiDados: " + Erro.Message.ToString());
				return false;
			}

			// An update is only possible when Localizar succeeded, because Modificar checks the
			// DsEmbalag that Localizar filled.
			if(!Existe)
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
		#endregion

		#region Funcao CarregaAtributos
		/// <summary>
		/// Carrega os atributos da classe com um DataSet recuperado anteriormente  
		/// </summary>
		/// <returns>True=Tudo Ok	False=Erro</returns>
		private bool CarregaAtributos()
		{
			if(DsEmbalag.Tables.Count==0)
			{
				Erros.Add("Embalag.CarregaAtributos: Nenhum registro foi encontrado");
				return false;
			}
			if(DsEmbalag.Tables[0].Rows.Count==0)
			{
				Erros.Add("Embalag.CarregaAtributos: Nenhum registro foi encontrado");
				return false;
			}

			try
			{
				// Only the first row is read. Any further rows in the result are ignored.
				SiglaEmb     = Funcoes.getString(DsEmbalag.Tables[0].Rows[0]["SiglaEmb"]);
				Descricao    = Funcoes.getString(DsEmbalag.Tables[0].Rows[0]["Descricao"]);
			}
			catch(Exception Erro)
			{
				Erros.Add("DsEmabalg.CarregaAtributos: " + Erro.Message);
				return false;
			}
			return true;
		}
		#endregion

		private String Sql="";
		private DbAcesso dbAcess			= new DbAcesso();
		/// <summary>
		/// Holds the result of the last Localizar or Pesquisa call, and this is what Validar("mod")
		/// and CarregaAtributos inspect.
		/// </summary>
		private DataSet DsEmbalag	        = new DataSet();
		private ArrayList Erros				= new ArrayList();
		private Funcoes Funcoes				= new Funcoes();

		private string _SiglaEmb="";
		private string _Descricao="";
	}
}
