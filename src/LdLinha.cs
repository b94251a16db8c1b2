using System;
using System.Collections;
using System.Data;
using dba;
using Util;

namespace Tabelas
{
	/// <summary>
	/// Keeps one product line record. The key is the three parts CodLinha, CodGrLinha and
	/// CodCatLinha, and every WHERE clause must use all three.
	/// </summary>
	public class LdLinha
	{
		
		public LdLinha(){}

		/// <summary>
		/// Grupo de valor a pertence a linha
		/// </summary>
		public int CodGrLinha
		{
			get { return _CodGrLinha; }
			set { _CodGrLinha = value; }
		}

		/// <summary>
		/// Categoria do grupo da linha
		/// </summary>
		public int CodCatLinha
		{
			get { return _CodCatLinha; }
			set { _CodCatLinha = value; }
		}

		/// <summary>
		/// Codigo linha
		/// </summary>
		public int CodLinha
		{
			get { return _CodLinha; }
			set { _CodLinha = value; }
		}

		/// <summary>
		/// Decricao da linha
		/// </summary>
		public string Descricao
		{
			get { return _Descricao; }
			set { _Descricao = value; }
		}

		/// <summary>
		/// Linha pode ser utilizada para diferenciar o valor dos 
		/// produtos atraves do Grupo e Categoria da Linha
		/// </summary>
		public bool Ativo
		{
			get { return _Ativo; }
			set { _Ativo = value; }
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

			if(!Validar("add",Banco))
				return false;	
			
			Sql  = "INSERT INTO ldp_ld_linha (CodLinha, CodCatLinha, CodGrLinha, Descricao, Ativo) ";
			Sql += "     VALUES                 (@CodLinha,@CodCatLinha,@CodGrLinha,@Descricao,@Ativo) ";

			dbAcess.addParam("@CodLinha",CodLinha);
			
			dbAcess.addParam("@CodCatLinha",CodCatLinha);
			
			dbAcess.addParam("@CodGrLinha",CodGrLinha);
			
			dbAcess.addParam("@Descricao",Descricao);
			
			// Ativo is stored as the text from bool.ToString(), "True" or "False".
			// CarregaAtributos reads it back with Convert.ToBoolean.
			dbAcess.addParam("@Ativo",Ativo.ToString());

			dbAcess.execQueryUpdate(Sql,Banco);

			if(dbAcess.Erros.Count>0)
			{
				Erros.Add("LdLinha.Incluir: " + dbAcess.Erros[0].ToString());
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
			
			Sql  = "UPDATE ldp_ld_linha SET ";
			Sql += "Descricao=@Descricao,";
			Sql += "Ativo=@Ativo ";
			// The update changes only Descricao and Ativo. Changing a key part means deleting the
			// old row and adding a new one.
			Sql += " WHERE CodLinha=@CodLinha AND CodGrLinha=@CodGrLinha";
			Sql += " AND CodCatLinha=@CodCatLinha";

			dbAcess.addParam("@CodLinha",CodLinha);

			dbAcess.addParam("@CodCatLinha",CodCatLinha);

			dbAcess.addParam("@CodGrLinha",CodGrLinha);

			dbAcess.addParam("@Descricao",Descricao);

			dbAcess.addParam("@Ativo",Ativo.ToString());

			dbAcess.execQueryUpdate(Sql,Banco);

			if(dbAcess.Erros.Count>0)
			{
				Erros.Add("LdLinha.Modificar: " + dbAcess.Erros[0].ToString());
				return false;
			}
			return true;
		}

		public bool Excluir(String Banco)
		{
			Erros.Clear();
			if(!Validar("del",Banco))
				return false;	
			
			Sql = " DELETE FROM ldp_ld_linha ";
			Sql += " WHERE ";
			Sql += "CodLinha=@CodLinha AND CodGrLinha=@CodGrLinha";
			Sql += " AND CodCatLinha=@CodCatLinha";

			dbAcess.addParam("@CodLinha",CodLinha);

			dbAcess.addParam("@CodCatLinha",CodCatLinha);

			dbAcess.addParam("@CodGrLinha",CodGrLinha);

			dbAcess.execQueryUpdate(Sql,Banco);

			if(dbAcess.Erros.Count>0)
			{
				Erros.Add("LdLinha.Excluir: " + dbAcess.Erros[0].ToString());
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
			
			// Modificar only checks that the last lookup returned a row, so Localizar must run
			// with the same three key values first.
			if(Status=="mod")
			{
				if(DsLdLinha.Tables.Count==0)
				{
					Erros.Add("LdLinha.Validar: O Metodo Localizar deve ser executado antes do Modificar");
					return false;
				}
				if(DsLdLinha.Tables[0].Rows.Count==0)
				{
					Erros.Add("LdLinha.Validar: LdLinha nao encontrado");
					return false;
				}
			}

			if(Status=="add")
			{
				DataSet DsTemp= new DataSet();

				Sql = "SELECT CodCatLinha, CodGrLinha, CodLinha FROM ldp_ld_linha ";
				// The key parts are ints, so this query is built from numbers only.
				Sql += " WHERE CodCatLinha=" + CodCatLinha.ToString() + " AND CodGrLinha=" + CodGrLinha.ToString();
				Sql += " AND CodLinha=" + CodLinha.ToString() + " ";

				DsTemp = dbAcess.execSql(Sql,Banco);
				if(dbAcess.Erros.Count>0)
				{
					Erros.AddRange(dbAcess.Erros);
					return false;
				}
				if(DsTemp.Tables[0].Rows.Count>0)
				{
					Erros.Add("LdLinha.Validar: LdLinha ja cadastrado");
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
		/// <param name="codCatLinha">Categoria do grupo da linha</param>
		/// <param name="codGrLinha">Grupo de valor da linha</param>
		/// <param name="codLinha">Codigo linha</param>
		/// <returns>DataSet com os dados ou null caso aconteca erro</returns>
		public DataSet Pesquisa(String codCatLinha,String codGrLinha,String codLinha,String Banco)
		{
			Erros.Clear();
			
			Sql = "SELECT * FROM ldp_ld_linha ";
			// Non-numeric search text goes through Funcoes.getInt before it is placed in the SQL,
			// so only numbers reach the query.
			Sql += " WHERE CodCatLinha=" + Funcoes.getInt(codCatLinha).ToString() + " AND CodGrLinha=" + Funcoes.getInt(codGrLinha).ToString();
			Sql += " AND CodLinha=" + Funcoes.getInt(codLinha).ToString() + " ";

			DsLdLinha = dbAcess.execSql(Sql,Banco);
			if(dbAcess.Erros.Count>0)
			{
				Erros.Add("LdLinha.Pesquisar: " + dbAcess.Erros[0].ToString());
				return null;
			}
			return DsLdLinha;
		}
		#endregion

		#region Funcao Localizar
		/// <summary>
		/// Faz a pesquisa de uma linha pela PK
		/// </summary>
		/// <returns>True=OK, False=Erro</returns>
		public bool Localizar(String Banco)
		{
			// The cleared DataSet means a failed query leaves no row for a later Modificar.
			DsLdLinha = new DataSet();
			Erros.Clear();

			Sql =  "SELECT * FROM ldp_ld_linha ";
			Sql += " WHERE CodCatLinha=" + CodCatLinha + " AND CodGrLinha=" + CodGrLinha;
			Sql += " AND CodLinha=" + CodLinha + " ";

			DsLdLinha = dbAcess.execSql(Sql,Banco);

			if(dbAcess.Erros.Count>0)
			{
				Erros.Add("LdLinha.Localizar: " + dbAcess.Erros[0].ToString());
				return false;
			}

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
			
			// Dados holds three 10-character key fields in this order: line, group, category. For
			// example, characters 0-9 "0000000005", 10-19 "0000000002", 20-29 "0000000001" give
			// CodLinha 5, CodGrLinha 2 and CodCatLinha 1.
			try
			{
				CodLinha = Funcoes.getInt(drDados["Dados"].ToString().Substring(0,10));
				CodGrLinha = Funcoes.getInt(drDados["Dados"].ToString().Substring(10,10));
				CodCatLinha = Funcoes.getInt(drDados["Dados"].ToString().Substring(20,10));
			}
			catch(Exception Erro)
			{
				this.Erro.Clear();
				this.Erro.Add("LdLinha.IncluiDados: " + Erro.Message.ToString());
				return false;
			}

			// A delete record needs only the first 30 characters and returns before the
			// description and flag are read.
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
				// Descricao takes characters 30 to 89, and character 90 is the active flag, so a
				// full record is at least 91 characters. A shorter one is caught below.
				Descricao        = Funcoes.getString(drDados["Dados"].ToString().Substring(30,60));
				
				// Only "S" sets Ativo. Any other value, including a blank, makes the line
				// inactive.
				if(Funcoes.getString(drDados["Dados"].ToString().Substring(90,1)).Equals("S"))
				{
					Ativo        = true;
				}
				else
				{
					Ativo        = false;
				}
			}
			catch(Exception Erro)
			{
				this.Erro.Add("LdLinha.IncluiDados: " + Erro.Message.ToString());
				return false;
			}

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
			if(DsLdLinha.Tables.Count==0)
			{
				Erros.Add("LdLinha.CarregaAtributos: Nenhum registro foi encontrado");
				return false;
			}
			if(DsLdLinha.Tables[0].Rows.Count==0)
			{
				Erros.Add("LdLinha.CarregaAtributos: Nenhum registro foi encontrado");
				return false;
			}

			try
			{
				CodCatLinha       = Funcoes.getInt(DsLdLinha.Tables[0].Rows[0]["CodCatLinha"]);
				CodGrLinha       = Funcoes.getInt(DsLdLinha.Tables[0].Rows[0]["CodGrLinha"]);
				CodLinha       = Funcoes.getInt(DsLdLinha.Tables[0].Rows[0]["CodLinha"]);
				Descricao    = Funcoes.getString(DsLdLinha.Tables[0].Rows[0]["Descricao"]);
				// Convert.ToBoolean accepts "True" or "False" text or a bit value. Anything else
				// throws and is reported as an error.
				Ativo    = Convert.ToBoolean(DsLdLinha.Tables[0].Rows[0]["Ativo"]);
			}
			catch(Exception Erro)
			{
				Erros.Add("LdLinha.CarregaAtributos: " + Erro.Message);
				return false;
			}
			return true;
		}
		#endregion

		private String Sql="";
		private DbAcesso dbAcess			= new DbAcesso();
		private DataSet DsLdLinha	        = new DataSet();
		private ArrayList Erros				= new ArrayList();
		private Funcoes Funcoes				= new Funcoes();

		private int _CodGrLinha=0;
		private int _CodCatLinha=0;
		private int _CodLinha=0;
		private string _Descricao="";
		/// <summary>
		/// A new instance starts as active.
		/// </summary>
		private bool _Ativo = true;
	}
}
