public static class Host { public static void Main() {} }
