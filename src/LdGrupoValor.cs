using System;
using System.Collections;
using System.Data;
using dba;
using Util;

namespace Tabelas
{
	/// <summary>
	/// Keeps one product value group, keyed by CodGrLinha alone. LdLinha refers to it through its
	/// own CodGrLinha.
	/// </summary>
	public class LdGrupoValor
	{
		
		public LdGrupoValor(){}

		/// <summary>
		/// Grupo de valor do produto
		/// </summary>
		public int CodGrLinha
		{
			get { return _CodGrLinha; }
			set { _CodGrLinha = value; }
		}

		/// <summary>
		/// Descricao do grupo de valor do produto
		/// </summary>
		public string Descricao
		{
			get { return _Descricao; }
			set { _Descricao = value; }
		}

		/// <summary>
		/// Grupo de valor pode ser utilizado para diferenciar o valor dos 
		/// produtos atraves do Grupo de Valor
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
			
			Sql  = "INSERT INTO ldp_ld_grupo_valor (CodGrLinha, Descricao, Ativo) ";
			Sql += "     VALUES                 (@CodGrLinha,@Descricao,@Ativo) ";

			dbAcess.addParam("@CodGrLinha",CodGrLinha);
			
			dbAcess.addParam("@Descricao",Descricao);
			
			// Ativo is written as "True" or "False" text and read back with Convert.ToBoolean.
			dbAcess.addParam("@Ativo",Ativo.ToString());

			dbAcess.execQueryUpdate(Sql,Banco);

			if(dbAcess.Erros.Count>0)
			{
				Erros.Add("LdGrupoValor.Incluir: " + dbAcess.Erros[0].ToString());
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
			
			Sql  = "UPDATE ldp_ld_grupo_valor SET ";
			Sql += "Descricao=@Descricao,";
			Sql += "Ativo=@Ativo ";
			Sql += " WHERE CodGrLinha=@CodGrLinha ";

			dbAcess.addParam("@CodGrLinha",CodGrLinha);

			dbAcess.addParam("@Descricao",Descricao);

			dbAcess.addParam("@Ativo",Ativo.ToString());

			dbAcess.execQueryUpdate(Sql,Banco);

			if(dbAcess.Erros.Count>0)
			{
				Erros.Add("LdGrupoValor.Modificar: " + dbAcess.Erros[0].ToString());
				return false;
			}
			return true;
		}

		public bool Excluir(String Banco)
		{
			Erros.Clear();
			if(!Validar("del",Banco))
				return false;	
			
			Sql = " DELETE FROM ldp_ld_grupo_valor ";
			Sql += " WHERE ";
			Sql += "CodGrLinha=@CodGrLinha ";

			dbAcess.addParam("@CodGrLinha",CodGrLinha);

			dbAcess.execQueryUpdate(Sql,Banco);

			if(dbAcess.Erros.Count>0)
			{
				Erros.Add("LdGrupoValor.Excluir: " + dbAcess.Erros[0].ToString());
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
			
			// The update relies on the last lookup having found a row. It does not confirm that
			// the row matches CodGrLinha.
			if(Status=="mod")
			{
				if(DsLdGrupoValor.Tables.Count==0)
				{
					Erros.Add("LdGrupoValor.Validar: O Metodo Localizar deve ser executado antes do Modificar");
					return false;
				}
				if(DsLdGrupoValor.Tables[0].Rows.Count==0)
				{
					Erros.Add("LdGrupoValor.Validar: LdGrupoValor nao encontrado");
					return false;
				}
			}

			if(Status=="add")
			{
				DataSet DsTemp= new DataSet();

				Sql = "SELECT CodGrLinha FROM ldp_ld_grupo_valor ";
				Sql += " WHERE CodGrLinha=" + CodGrLinha.ToString() + " ";

				DsTemp = dbAcess.execSql(Sql,Banco);
				if(dbAcess.Erros.Count>0)
				{
					Erros.AddRange(dbAcess.Erros);
					return false;
				}
				if(DsTemp.Tables[0].Rows.Count>0)
				{
					Erros.Add("LdGrupoValor.Validar: LdGrupoValor ja cadastrado");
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
		/// <param name="codGrLinha">Grupo de valor da linha</param>
		/// <returns>DataSet com os dados ou null caso aconteca erro</returns>
		public DataSet Pesquisa(String codGrLinha,String Banco)
		{
			Erros.Clear();
			
			Sql = "SELECT * FROM ldp_ld_grupo_valor ";
			// The search text is turned into an int before it goes into the SQL, so text that is
			// not a number goes into the query as whatever getInt returns.
			Sql += " WHERE CodGrLinha=" + Funcoes.getInt(codGrLinha).ToString() + " ";

			DsLdGrupoValor = dbAcess.execSql(Sql,Banco);
			if(dbAcess.Erros.Count>0)
			{
				Erros.Add("LdGrupoValor.Pesquisar: " + dbAcess.Erros[0].ToString());
				return null;
			}
			return DsLdGrupoValor;
		}
		#endregion

		#region Funcao Localizar
		/// <summary>
		/// Faz a pesquisa de um grupo de valor pela PK
		/// </summary>
		/// <returns>True=OK, False=Erro</returns>
		public bool Localizar(String Banco)
		{
			// The DataSet is cleared first, so a failed lookup cannot leave an earlier row for
			// Modificar to act on.
			DsLdGrupoValor = new DataSet();
			Erros.Clear();

			Sql =  "SELECT * FROM ldp_ld_grupo_valor ";
			Sql += " WHERE CodGrLinha=" + CodGrLinha + " ";

			DsLdGrupoValor = dbAcess.execSql(Sql,Banco);

			if(dbAcess.Erros.Count>0)
			{
				Erros.Add("LdGrupoValor.Localizar: " + dbAcess.Erros[0].ToString());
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
			
			// The first 10 characters of Dados are the group code. For example, "0000000007" gives
			// 7.
			try
			{
				CodGrLinha = Funcoes.getInt(drDados["Dados"].ToString().Substring(0,10));
			}
			catch(Exception Erro)
			{
				this.Erro.Clear();
				this.Erro.Add("LdGrupoValor.IncluiDados: " + Erro.Message.ToString());
				return false;
			}

			// A delete returns before the description and flag are read, so only the 10-character
			// key is needed.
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

			// A failed Localizar, whether from a missing row or an error, leads to Incluir. A
			// duplicate is then rejected by Validar.
			if(Localizar(Banco))
			{	// Verifica se o registro existe
				Existe = true;
			}

			try
			{
				// Descricao takes characters 10 to 69, and character 70 is the flag, so a full
				// record is 71 characters. A shorter one ends up in Erro.
				Descricao        = Funcoes.getString(drDados["Dados"].ToString().Substring(10,60));
				
				// Only "S" marks the group active. Any other character turns it off.
				if(Funcoes.getString(drDados["Dados"].ToString().Substring(70,1)).Equals("S"))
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
				this.Erro.Add("LdGrupoValor.IncluiDados: " + Erro.Message.ToString());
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
			if(DsLdGrupoValor.Tables.Count==0)
			{
				Erros.Add("LdGrupoValor.CarregaAtributos: Nenhum registro foi encontrado");
				return false;
			}
			if(DsLdGrupoValor.Tables[0].Rows.Count==0)
			{
				Erros.Add("LdGrupoValor.CarregaAtributos: Nenhum registro foi encontrado");
				return false;
			}

			try
			{
				CodGrLinha       = Funcoes.getInt(DsLdGrupoValor.Tables[0].Rows[0]["CodGrLinha"]);
				Descricao    = Funcoes.getString(DsLdGrupoValor.Tables[0].Rows[0]["Descricao"]);
				Ativo    = Convert.ToBoolean(DsLdGrupoValor.Tables[0].Rows[0]["Ativo"]);
			}
			catch(Exception Erro)
			{
				Erros.Add("LdGrupoValor.CarregaAtributos: " + Erro.Message);
				return false;
			}
			return true;
		}
		#endregion

		private String Sql="";
		private DbAcesso dbAcess			= new DbAcesso();
		private DataSet DsLdGrupoValor	        = new DataSet();
		private ArrayList Erros				= new ArrayList();
		private Funcoes Funcoes				= new Funcoes();

		private int _CodGrLinha=0;
		private string _Descricao="";
		/// <summary>
		/// A new instance starts as active.
		/// </summary>
		private bool _Ativo = true;
	}
}
